// Stands in for the screen and the touch: typed lines press buttons, fill input fields, let time pass
// and print what is visible. Frames advance only inside a command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Driver
	{
		public const int FramesPerSecond = 30;
		static readonly StringBuilder log = new StringBuilder();

		// A fresh game: every object gone, the random seed fixed, the splash built and its first frames run.
		public static string Start()
		{
			Engine.Reset();
			UnityEngine.Random.InitState(1);
			Engine.SceneLoaded -= OnSceneLoaded;
			Engine.SceneLoaded += OnSceneLoaded;
			Engine.Scenes = Scenes.All;
			log.Clear();
			Engine.LoadFirstScene(0);
			Frames(2, false, null);
			return Flush();
		}

		static void OnSceneLoaded(int index)
		{
			log.Append("== scene ").Append(SceneName(index)).Append('\n');
		}

		static string SceneName(int index)
		{
			return index + " (" + (index >= 0 && index < Scenes.Names.Length ? Scenes.Names[index] : "?") + ")";
		}

		static string Flush()
		{
			string s = log.ToString().TrimEnd('\n');
			log.Clear();
			return s;
		}

		static void Frames(int n, bool pressed, GameObject over)
		{
			Frames(n, pressed, over, PointerAt(over));
		}

		// Over a button, its position; over nothing, the screen centre.
		static Vector2 PointerAt(GameObject over)
		{
			return over != null ? (Vector2)over.transform.position : new Vector2(Screen.width / 2, Screen.height / 2);
		}

		static void Frames(int n, bool pressed, GameObject over, Vector2 pos)
		{
			for (int i = 0; i < n; i++)
			{
				// Answers from the network (BestHTTP runs on its own threads) come before the next frame.
				while (BestHTTP.HTTPRequest.Pending > 0) Thread.Sleep(1);
				Input.SetPointer(pressed, pos, over);
				Engine.Step();
			}
		}

		// Every live object, active in hierarchy, in hierarchy order.
		static IEnumerable<GameObject> Visible()
		{
			Stack<Transform> todo = new Stack<Transform>();
			List<GameObject> roots = new List<GameObject>(Engine.RootObjects());
			for (int i = roots.Count - 1; i >= 0; i--) todo.Push(roots[i].transform);
			while (todo.Count > 0)
			{
				Transform t = todo.Pop();
				if (t == null || !t.gameObject.activeInHierarchy) continue;
				// A disabled Canvas draws nothing of what it holds.
				Canvas canvas = t.GetComponent<Canvas>();
				if (canvas != null && !canvas.enabled) continue;
				// The animation clips are art, missing here: a state named "…Hide" moves its object off screen.
				Animator anim = t.GetComponent<Animator>();
				if (anim != null && anim.state != null && anim.state.EndsWith("Hide")) continue;
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--) todo.Push(t.GetChild(i));
			}
		}

		// A name may be a path, "Hire Card/CardInfoButton": the object, under ancestors so named; and
		// "NAME#2" is the second of those so named.
		static T Find<T>(string name) where T : Component
		{
			T loose = null;
			int hash = name.LastIndexOf('#'), nth = 1;
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
			else nth = 1;
			string[] path = name.Split('/');
			foreach (GameObject go in Visible())
			{
				T c = go.GetComponent<T>();
				if (c == null) continue;
				if (Named(go.transform, path, StringComparison.Ordinal) && --nth == 0) return c;
				if (loose == null && Named(go.transform, path, StringComparison.OrdinalIgnoreCase)) loose = c;
			}
			return nth == 1 ? loose : null;
		}

		static bool Named(Transform t, string[] path, StringComparison how)
		{
			if (!string.Equals(t.name, path[path.Length - 1], how)) return false;
			for (int i = path.Length - 2; i >= 0; i--)
			{
				do t = t.parent; while (t != null && !string.Equals(t.name, path[i], how));
				if (t == null) return false;
			}
			return true;
		}

		public static string Click(string name)
		{
			return Hold(name, 0);
		}

		// Presses the button, keeps it down for the given seconds, releases it and lets the release take effect.
		public static string Hold(string name, float seconds)
		{
			UIButtonHandler button = Find<UIButtonHandler>(name);
			if (button == null) return Say("nothing pressable named \"" + name + "\" here");
			GameObject go = button.gameObject;
			if (!button.enabled || !button.IsInteractable()) log.Append(go.name + " is not pressable now\n");
			// With its canvas's raycaster off, a press reaches nothing on that canvas.
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.GetComponent<GraphicRaycaster>() is GraphicRaycaster r && !r.enabled) return Say(go.name + " can't be reached: raycasting is off");
			Frames(1 + (seconds > 0 ? Mathf.CeilToInt(seconds * FramesPerSecond) : 0), true, go);
			// What a held button shows lasts only while it is held.
			if (seconds > 0) log.Append("while held:\n").Append(Show()).Append('\n');
			Frames(1, false, go);
			Frames(2, false, null);
			return Flush();
		}

		// Drags by dx, dy screen pixels over ten frames, from the screen centre over nothing, or from the named button.
		public static string Drag(float dx, float dy, string name = null)
		{
			GameObject go = null;
			if (!string.IsNullOrEmpty(name))
			{
				UIButtonHandler button = Find<UIButtonHandler>(name);
				if (button == null) return Say("nothing pressable named \"" + name + "\" here");
				go = button.gameObject;
			}
			Vector2 from = PointerAt(go);
			for (int i = 0; i <= 10; i++) Frames(1, true, go, from + new Vector2(dx, dy) * (i / 10f));
			Frames(1, false, go, from + new Vector2(dx, dy));
			Frames(2, false, null);
			return Flush();
		}

		// Taps the screen at x, y pixels, over nothing (the town: coins).
		public static string Tap(float x, float y)
		{
			Frames(1, true, null, new Vector2(x, y));
			Frames(1, false, null, new Vector2(x, y));
			Frames(2, false, null);
			return Flush();
		}

		// Moves a scrollbar to a value from 0 to 1.
		public static string Scroll(string name, float value)
		{
			Scrollbar bar = Find<Scrollbar>(name);
			if (bar == null) return Say("no scrollbar named \"" + name + "\" here");
			bar.value = value;
			return Flush();
		}

		public static string Type(string name, string text)
		{
			InputField field = Find<InputField>(name);
			if (field == null) return Say("no input field named \"" + name + "\" here");
			field.text = text;
			return Flush();
		}

		public static string Wait(float seconds)
		{
			Frames(Mathf.CeilToInt(seconds * FramesPerSecond), false, null);
			return Flush();
		}

		static string Say(string message)
		{
			log.Append(message).Append('\n');
			return Flush();
		}

		static readonly Regex RichTags = new Regex("</?(color|b|i|size|material|quad)(=[^>]*)?>");

		// What a player would read: texts, input fields and [buttons] now visible, indented under one another.
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("-- scene ").Append(SceneName(Engine.ActiveSceneIndex)).Append(", ")
				.Append(Time.time.ToString("0.0", CultureInfo.InvariantCulture)).Append(" s\n");
			Dictionary<Transform, int> depth = new Dictionary<Transform, int>();
			bool any = false;
			foreach (GameObject go in Visible())
			{
				Transform parent = go.transform.parent;
				int d = parent != null && depth.ContainsKey(parent) ? depth[parent] : 0;
				List<string> items = new List<string>();
				UIButtonHandler button = go.GetComponent<UIButtonHandler>();
				if (button != null) items.Add("[" + go.name + "]" + (button.enabled && button.IsInteractable() ? "" : " (not pressable)"));
				InputField field = go.GetComponent<InputField>();
				if (field != null) items.Add(go.name + ": \"" + field.text + "\"");
				Text text = go.GetComponent<Text>();
				if (text != null && text.enabled) items.Add(text.text);
				TextMesh mesh = go.GetComponent<TextMesh>();
				if (mesh != null) items.Add(mesh.text);
				foreach (string item in items)
				{
					string s = RichTags.Replace(item ?? "", "").Trim();
					if (s.Length == 0) continue;
					string pad = new string(' ', 2 * d);
					any = true;
					sb.Append(pad).Append(s.Replace("\n", "\n" + pad)).Append('\n');
				}
				if (items.Count > 0) d++;
				depth[go.transform] = d;
			}
			if (!any) sb.Append("(no texts or buttons)\n");
			// Coins lie in the town, not on the canvas: where to tap them, in screen pixels.
			Camera cam = Camera.main;
			for (int i = 0; CoinManager.selfRef != null && cam != null && i < CoinManager.selfRef.getCoinCount(); i++)
			{
				Vector3 p = (CoinManager.selfRef.getCoin(i).transform.position - cam.transform.position) * (Screen.height / (cam.orthographicSize * 2));
				sb.Append("(coin at ").Append(Mathf.RoundToInt(p.x + Screen.width / 2)).Append(' ').Append(Mathf.RoundToInt(p.y + Screen.height / 2)).Append(")\n");
			}
			return sb.ToString().TrimEnd('\n');
		}

		public const string Help = "commands: click NAME | hold NAME SECONDS | type NAME TEXT | drag DX DY [NAME] | tap X Y | scroll NAME VALUE | wait SECONDS | show | quit";

		static bool Number(string s, out float f) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

		// One typed line. Returns what to print; null for quit.
		public static string Run(string line)
		{
			line = (line ?? "").Trim();
			if (line.Length == 0) return "";
			int sp = line.IndexOf(' ');
			string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
			string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			float seconds;
			switch (cmd)
			{
				case "quit":
					return null;
				case "show":
					return Show();
				case "click":
					return rest.Length == 0 ? Help : Click(rest);
				case "hold":
					int last = rest.LastIndexOf(' ');
					if (last < 0 || !Number(rest.Substring(last + 1), out seconds)) return Help;
					return Hold(rest.Substring(0, last).Trim(), seconds);
				case "type":
					if (rest.Length == 0) return Help;
					int split = rest.IndexOf(' ');
					return split < 0 ? Type(rest, "") : Type(rest.Substring(0, split), rest.Substring(split + 1));
				case "drag":
				case "tap":
					string[] w = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
					if (w.Length < 2 || !Number(w[0], out float x) || !Number(w[1], out float y) || cmd == "tap" && w.Length > 2) return Help;
					return cmd == "tap" ? Tap(x, y) : Drag(x, y, w.Length > 2 ? w[2] : null);
				case "scroll":
					int at = rest.LastIndexOf(' ');
					if (at < 0 || !Number(rest.Substring(at + 1), out float value)) return Help;
					return Scroll(rest.Substring(0, at).Trim(), value);
				case "wait":
					if (!Number(rest, out seconds)) return Help;
					return Wait(seconds);
				default:
					return Help;
			}
		}
	}
}
