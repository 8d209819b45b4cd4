/*
 * Puts a two-part scene background on screen. The given sprite goes on the left image and the next
 * SpriteId value goes on the right image, and each is set only when that value is a defined enum
 * member.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class SceneBackgroundElementView : AutoInjectUI
    {
        [AutoUIInject]public Image BackgroundLeft;
        [AutoUIInject]public Image BackgroundRight;

        public void SetBackground(SpriteId spriteId)
        {
            var spriteIdLeft = spriteId;
            // Pairs depend on adjacent enum values: a left id of 40 gives a right id of 41, and an
            // undefined neighbour leaves the right image as it was.
            var spriteIdRight = spriteId + 1;
            
            if (TypeUtils.IsEnumDefined(spriteIdLeft))
            {
                RSpriteLoader.SetSprite(BackgroundLeft, spriteIdLeft);
            }
            
            if (TypeUtils.IsEnumDefined(spriteIdRight))
            {
                RSpriteLoader.SetSprite(BackgroundRight, spriteIdRight);
            }
        }
    }
}
