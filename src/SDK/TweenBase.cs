/*
 * Playing resets the clock to zero and snaps the scale to its start. Each Update then adds the
 * frame time, turns it into a progress from 0 to 1 and writes the interpolated scale until
 * TotalTime has passed. _elapsedTime serves as both the clock and the playing flag, with -1
 * meaning idle.
 */
using System;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Scales its object from From to To (or back) over Duration after Delay, on the frame loop,
    /// then calls OnStop.
    /// </summary>
    public class TweenBase : MonoBehaviour
    {
        public float Delay;

        public float Duration = 0.3f;

        public Vector3 From = Vector3.zero;

        public Vector3 To = Vector3.one;

        public Action OnStop;

        private float _elapsedTime = -1;

        private bool _isReverse;

        public float TotalTime
        {
            get { return Delay + Duration; }
        }

        public bool IsPlaying
        {
            get { return _elapsedTime >= 0; }
        }

        public void PerformActing()
        {
            Play(false);
        }

        public void PerformReverseActing()
        {
            Play(true);
        }

        /// <summary>
        /// Stops where it is, without OnStop.
        /// </summary>
        public void Stop()
        {
            _elapsedTime = -1;
        }

        private void Play(bool isReverse)
        {
            _isReverse = isReverse;
            _elapsedTime = 0;
            Apply(0);
        }

        private void Update()
        {
            if (!IsPlaying)
            {
                return;
            }

            _elapsedTime += Time.deltaTime;
            // Progress stays 0 through Delay; with Delay 0.2, Duration 0.3 and 0.35 s elapsed it
            // is 0.15 / 0.3 = 0.5. A zero Duration jumps straight to 1.
            Apply(Duration > 0 ? Mathf.Clamp01((_elapsedTime - Delay) / Duration) : 1);
            if (_elapsedTime < TotalTime)
            {
                return;
            }

            // Cleared before OnStop, so a callback that starts the tween again is not cancelled.
            _elapsedTime = -1;
            if (null != OnStop)
            {
                OnStop();
            }
        }

        private void Apply(float progress)
        {
            transform.localScale = Vector3.Lerp(From, To, _isReverse ? 1 - progress : progress);
        }
    }
}
