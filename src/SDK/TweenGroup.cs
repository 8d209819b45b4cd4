using System;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// The tweens on one object, played together as one of a view's actor groups; the tweens of
    /// child objects are not part of it.
    /// </summary>
    public class TweenGroup : MonoBehaviour
    {
        public UIActorGroupType UiActorGroupType;

        /// <summary>
        /// The longest tween of the group.
        /// </summary>
        public float TimeInSeconds
        {
            get
            {
                float result = 0;
                foreach (var tween in GetComponents<TweenBase>())
                {
                    result = Math.Max(result, tween.TotalTime);
                }

                return result;
            }
        }

        public void Play(bool isReverse)
        {
            foreach (var tween in GetComponents<TweenBase>())
            {
                if (isReverse)
                {
                    tween.PerformReverseActing();
                }
                else
                {
                    tween.PerformActing();
                }
            }
        }

        public void StopPlay()
        {
            foreach (var tween in GetComponents<TweenBase>())
            {
                tween.Stop();
            }
        }
    }
}
