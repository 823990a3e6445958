// Scene composition helpers: the engine's scenes are built in code here, not loaded from files.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static class Make
	{
		public static GameObject Obj(string name, Transform parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			if (!active) go.SetActive(false);
			return go;
		}

		public static T Comp<T>(string name, Transform parent = null, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		public static Text Text(string name, Transform parent, string text = "")
		{
			Text t = Comp<Text>(name, parent);
			t.text = text;
			return t;
		}

		// A pressable button: the game's UIButtonHandler plus its controller, as the scripts expect.
		public static T Button<T>(string name, Transform parent, bool active = true) where T : Component
		{
			GameObject go = Obj(name, parent, active);
			go.AddComponent<Image>();
			go.AddComponent<UIButtonHandler>();
			return go.AddComponent<T>();
		}
	}
}
