// Stand-in for the Unity engine (part): Input (one pointer, set by the host each frame), touches, and the
// EventSystems pointer events sent to the object under the pointer.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }
    public enum KeyCode { UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static partial class Input
    {
        static bool down, was;
        static Vector2 pos;
        static GameObject over, press;
        static Touch touch;

        public static void SetPointer(bool pressed, Vector2 screenPosition, GameObject over)
        {
            down = pressed;
            pos = screenPosition;
            Input.over = over;
        }

        public static int touchCount { get; private set; }
        public static Touch GetTouch(int index) => touch;
        // No keyboard here: no key is ever held.
        public static bool GetKey(KeyCode key) => false;

        internal static bool Over => over != null && over.activeInHierarchy;

        internal static void Reset()
        {
            down = was = false;
            pos = Vector2.zero;
            over = press = null;
            touch = default;
            touchCount = 0;
        }

        // Once a frame, before any Update: the touch's phase, then OnPointerDown/OnPointerUp.
        internal static void Tick()
        {
            touchCount = down || was ? 1 : 0;
            touch.position = pos;
            // A held pointer reports Moved even when it has not moved, unlike Unity, which gives
            // Stationary then.
            touch.phase = !was ? TouchPhase.Began : !down ? TouchPhase.Ended : TouchPhase.Moved;
            bool began = down && !was, ended = was && !down;
            was = down;
            var data = new PointerEventData();
            if (began)
            {
                press = null;
                for (Transform t = Over ? over.transform : null; t != null && press == null; t = t.parent)
                    foreach (Component c in t.gameObject.comps) if (c is IPointerDownHandler && CanReceive(c)) press = t.gameObject;
                if (press != null) foreach (Component c in press.comps.ToArray()) if (c is IPointerDownHandler h && CanReceive(c)) Engine.Safe(() => h.OnPointerDown(data));
            }
            else if (ended && press != null)
            {
                foreach (Component c in press.comps.ToArray()) if (c is IPointerUpHandler h && CanReceive(c)) Engine.Safe(() => h.OnPointerUp(data));
                press = null;
            }
        }
        static bool CanReceive(Component c) => !c.destroyed && (c is Behaviour b ? b.isActiveAndEnabled : c.gameObject.activeInHierarchy);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    /// <summary>
    /// Carries no data in this stub, unlike Unity's, which holds the pointer's position, button and
    /// pressed object.
    /// </summary>
    public class PointerEventData { }

    public class EventSystem : UIBehaviour
    {
        public bool IsPointerOverGameObject() => Input.Over;
    }
}
