// Stand-in for platform, editor and plug-in corners the scripts touch: MaterialKit's DpCanvasScaler, the
// MiniJSON namespace (only named in `using`s), Android's Java bridge (answers default values), Handheld,
// and the editor's Gizmos (nothing is drawn).
namespace MaterialKit
{
    public class DpCanvasScaler : UnityEngine.MonoBehaviour
    {
        public float targetDPI = 160;
        public float getTargetDPI() => targetDPI;
        public float getPhysicalWidth() => UnityEngine.Screen.width / UnityEngine.Screen.dpi;
    }
}

namespace MiniJSON
{
    // The scripts only name the namespace; a type makes it exist.
    internal class Unused { }
}

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Get<T>(string fieldName) => default;
        public T Call<T>(string methodName, params object[] args) => default;
        public void Call(string methodName, params object[] args) { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) => default;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Handheld
    {
        // Nothing to show here; returns at once.
        public static void PlayFullScreenMovie(string path) { }
    }
}
