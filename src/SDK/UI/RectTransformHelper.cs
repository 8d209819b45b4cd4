using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Layout helpers for RectTransforms.
    /// </summary>
    public static class RectTransformHelper
    {
        /// <summary>
        /// Stacks the active children from the top of content, each one right below the previous;
        /// inactive children take no room. With isResizeContent, content's height becomes the sum.
        /// </summary>
        public static void SortChildrenPositionVertically(RectTransform content, bool isResizeContent)
        {
            float top = 0;
            foreach (Transform child in content)
            {
                var rectChild = child as RectTransform;
                if (null == rectChild || !child.gameObject.activeSelf)
                {
                    continue;
                }
                var height = rectChild.rect.height;
                rectChild.anchoredPosition = new Vector2(rectChild.anchoredPosition.x, -(top + (1 - rectChild.pivot.y) * height));
                top += height;
            }

            if (isResizeContent)
            {
                content.sizeDelta = new Vector2(content.sizeDelta.x, top);
            }
        }
    }
}
