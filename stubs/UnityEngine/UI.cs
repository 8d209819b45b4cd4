// Stand-in for the Unity engine's uGUI (UnityEngine.UI), UnityEvents and the EventSystem's click interface; the engine
// itself is not rebuilt: nothing is drawn, clicks come from EngineHost.Click.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events and controls here only hold values. A UnityEvent can add listeners but has no
    /// RemoveListener, and Button has no onClick, both unlike Unity.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var a in m_Calls.ToArray()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement { }

namespace UnityEngine.Serialization { }

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour { }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable { }

    /// <summary>Keeps the scroll position; setting it raises onValueChanged.</summary>
    public class ScrollRect : Behaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        Vector2 _position = new Vector2(0, 1);

        public RectTransform content { get; set; }
        public ScrollRectEvent onValueChanged { get; } = new ScrollRectEvent();

        public Vector2 normalizedPosition
        {
            get => _position;
            set
            {
                if (_position == value) return;
                _position = value;
                onValueChanged.Invoke(value);
            }
        }

        public float horizontalNormalizedPosition { get => _position.x; set => normalizedPosition = new Vector2(value, _position.y); }
        public float verticalNormalizedPosition { get => _position.y; set => normalizedPosition = new Vector2(_position.x, value); }
    }
}
