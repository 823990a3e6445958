// Stand-in for Unity's assets and scene components (UnityEngine): Sprite, TextAsset, Material, AudioClip,
// renderers, TextMesh, Camera, Animator, ParticleSystem, 2D colliders, audio. They hold state only:
// nothing is drawn, animated, simulated or heard.

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material;
    }
    public class SpriteRenderer : Renderer { public Color color = Color.white; }
    public class MeshRenderer : Renderer { }
    public class TextMesh : Component { public string text = ""; }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        // The first enabled camera on a live object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public struct AnimatorStateInfo { public int fullPathHash; }

    public class Animator : Behaviour
    {
        public string state; // the last state played
        int hash;
        static int Hash(string s) { int h = 17; foreach (char c in s) h = h * 31 + c; return h; }
        public void Play(string stateName) => Play(stateName, -1, 0);
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; hash = Hash(stateName); }
        /// <summary>
        /// Only a hash equal to Hash of the last name played keeps state; any other number sets
        /// state to null, where Unity would play the state that hash names.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { if (stateNameHash != hash) state = null; hash = stateNameHash; }
        /// <summary>
        /// Does nothing here, while Unity sets the named trigger parameter.
        /// </summary>
        public void SetTrigger(string name) { }
        public readonly System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>(); // the parameters set
        public void SetFloat(string name, float value) { floats[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { fullPathHash = hash };
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule();
        /// <summary>
        /// The value is dropped, while Unity turns the module on or off.
        /// </summary>
        public struct ColorOverLifetimeModule { public bool enabled { set { } } }
    }

    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Size => Vector2.zero;
        // Axis-aligned around the transform's position; 2D, so no depth.
        public Bounds bounds => new Bounds(transform.position, Size);
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed; // what played last
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastPlayed = clip;
    }
    public class AudioListener : Behaviour { public static float volume = 1; }
}
