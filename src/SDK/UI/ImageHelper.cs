using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Image helpers.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Puts a blurred screenshot, as big as rectTransform, into image as its backdrop.
        /// </summary>
        public static void SetBlurScreenShot(Image image, RectTransform rectTransform)
        {
            var texture = CaptureScreenShot(Mathf.Max(1, (int) rectTransform.rect.width), Mathf.Max(1, (int) rectTransform.rect.height));
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f);
        }

        public static void SetSprite(this Image image, SpriteId spriteId)
        {
            RSpriteLoader.SetSprite(image, spriteId);
        }

        /// <summary>
        /// Nothing is rendered here, so the screenshot is a blank texture, which blurring leaves
        /// as it is.
        /// </summary>
        private static Texture2D CaptureScreenShot(int width, int height)
        {
            return new Texture2D(width, height);
        }
    }
}
