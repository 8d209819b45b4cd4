using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    public static class TransformHelper
    {
        /// <summary>
        /// Local placement of a Transform, taken when the data is made.
        /// </summary>
        public class TransformData
        {
            public Vector3 Position;
            public Quaternion Rotation;
            public Vector3 Scale;

            public TransformData(Transform transform)
            {
                Position = transform.localPosition;
                Rotation = transform.localRotation;
                Scale = transform.localScale;
            }
        }

        /// <summary>
        /// Re-parents only when the parent changes.
        /// </summary>
        public static void SetParentSilent(this Transform transform, Transform parent, bool worldPositionStays)
        {
            if (transform.parent != parent)
                transform.SetParent(parent, worldPositionStays);
        }

        /// <summary>
        /// Drops the sprite references of every Image below, so their atlases can be unloaded.
        /// </summary>
        public static void ReleaseAllSprites(this Transform transform)
        {
            foreach (var image in transform.GetComponentsInChildren<Image>(true))
                image.sprite = null;
        }

        /// <summary>
        /// Drops the texts of every Text below, so their font glyphs can be freed.
        /// </summary>
        public static void ReleaseAllFonts(this Transform transform)
        {
            foreach (var text in transform.GetComponentsInChildren<Text>(true))
                text.text = null;
        }
    }
}
