// Stand-in for Unity's UI package (UnityEngine.UI, UIBehaviour, Canvas, UnityEngine.Events) and the TextMesh
// Pro namespace (TMPro): display components that hold state only; nothing is drawn.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine
{
    public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { public float scaleFactor = 1; }
    public class CanvasGroup : Behaviour { public float alpha = 1; }

    public static class RectTransformUtility
    {
        // No screen pixels to snap to: the rect and the point come back as they are.
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) => rectTransform.rect;
        public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) => point;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour { public Color color = Color.white; }

    public class Text : Graphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable;
        // Unity's target graphic: the Image beside it, as the editor sets it.
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1;
        float _value;
        public float value { get => _value; set => _value = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged { get; } = new ScrollEvent();
        float _value;
        // A change of value calls the listeners with it, as moving the handle does.
        public float value { get => _value; set { float v = Mathf.Clamp01(value); if (v == _value) return; _value = v; onValueChanged.Invoke(v); } }
    }

    public class InputField : Selectable
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
    }

    public class CanvasScaler : UIBehaviour { public float matchWidthOrHeight; }
    public class GraphicRaycaster : UIBehaviour { }
    public class GridLayoutGroup : UIBehaviour { public Vector2 cellSize = new Vector2(100, 100); }
}

// Only `using TMPro;` is met in the scripts; the namespace needs a type to exist.
namespace TMPro
{
    internal class Unused { }
}
