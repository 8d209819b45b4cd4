/*
 * Two empty TweenBase subclasses, one for showing UI and one for hiding it.
 */
namespace com.bribevex.Context.UI
{
    using com.bribevex.SDK;
    using DG.Tweening;
    using UnityEngine;

    public class UIShowTween : TweenBase
    {
    }

    public class UIHideTween : TweenBase
    {
    }
}
