// Stand-in for Unity's UI package (UnityEngine.UI, UIBehaviour, Canvas) and TextMesh Pro (TMPro):
// display components that hold state only; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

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
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public TextAnchor alignment;
    }

    public class Image : MaskableGraphic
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
        Image _image;
        // Unity's target graphic; unset, it is the Image beside it, as the editor sets it.
        public Image image { get => _image != null ? _image : GetComponent<Image>(); set => _image = value; }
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
        float _value;
        public float value { get => _value; set => _value = Mathf.Clamp01(value); }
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
    public class TextMeshProUGUI : UnityEngine.UI.MaskableGraphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
    }
}
