using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loads sprites by SpriteId.
    /// </summary>
    public class RSpriteLoader : RSimpleResourceLoader<RSpriteLoader, Sprite>
    {
        /// <summary>
        /// Puts the sprite of spriteId into image; a sprite that fails to load leaves the image as it was.
        /// </summary>
        public static void SetSprite(Image image, SpriteId spriteId)
        {
            Load(PathUtils.CombinePath(PathUtils.SpriteResourcePath, spriteId.ToString()), (isOK, sprite) =>
            {
                if (isOK)
                {
                    image.sprite = sprite;
                }
            });
        }
    }
}
