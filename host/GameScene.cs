// Scene 1, the game: Toolbox carrying every manager it fetches, the panels given to its fields, the
// dialogue boxes, the prefabs the scripts instantiate and the buttons a player presses; the town is in
// GameSceneTown.cs, the panels in GameScenePanels.cs. Art is missing: a field holding only art or a
// plain panel gets a blank object named after the field.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		// The scene being built: its Toolbox, main panel manager, canvas, and a hidden holder for
		// objects the code sets but never shows.
		static Toolbox tb;
		static MainPanelManager mpm;
		static Transform ui, spare;

		// UI objects get a RectTransform, as Unity gives them.
		static GameObject UIObject(string n, Transform p, bool a = true) { GameObject g = Make.Obj(n, p, a); g.AddComponent<RectTransform>(); return g; }
		static C UIComp<C>(string n, Transform p, bool a = true) where C : Component => UIObject(n, p, a).AddComponent<C>();
		static Text UIText(string n, Transform p, string t = "") { Text x = UIComp<Text>(n, p); x.text = t; return x; }
		static GameObject UITextObject(string n, Transform p) => UIText(n, p).gameObject;
		static GameObject Anim(string n, Transform p, bool a = true) { GameObject g = UIObject(n, p, a); g.AddComponent<Animator>(); return g; }
		static RectTransform RectAt(string n, Transform p, float x = 0, float y = 0)
		{
			RectTransform r = UIObject(n, p).GetComponent<RectTransform>();
			r.localPosition = new Vector3(x, y, 0);
			return r;
		}
		static GameObject Prefab(GameObject g) => Engine.AsPrefab(g);
		static C UIButton<C>(string n, Transform p, bool a = true) where C : ButtonController
		{
			C c = Make.Button<C>(n, p, a);
			c._buttonSound = n.StartsWith("Close") ? ButtonController.ButtonSoundType.close : ButtonController.ButtonSoundType.open;
			return c;
		}
		static void Close(string n, GameObject panel) => UIButton<EasyCloseButtonController>(n, panel.transform).panelToClose = panel;

		// Gives every unset public field holding a Text, Image, slider, scrollbar, anchor or
		// panel a blank object named after it, under p (a GameObject carries a Text when texts is set).
		// With labels, each text sits under a label made from its field's name, so a report reads.
		static void Fill(Component c, Transform p, bool texts = false, bool labels = false)
		{
			foreach (FieldInfo f in c.GetType().GetFields())
			{
				if (f.IsInitOnly || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				bool text = t == typeof(Text) || texts && t == typeof(GameObject);
				string n = f.Name.Replace("_OBJ", "").Replace('_', ' ').ToLower();
				Transform q = text && labels ? UIText(f.Name, p, char.ToUpper(n[0]) + n.Substring(1)).transform : p;
				object v = text ? (object)UIText(f.Name, q) : t == typeof(GameObject) ? UIObject(f.Name, p)
					: t == typeof(Image) ? UIComp<Image>(f.Name, p)
					: t == typeof(Slider) ? UIComp<Slider>(f.Name, p)
					: t == typeof(Scrollbar) ? UIComp<Scrollbar>(f.Name, p)
					: t == typeof(Transform) || t == typeof(RectTransform) ? RectAt(f.Name, p)
					: (object)null;
				if (v is Text x && t == typeof(GameObject)) v = x.gameObject;
				if (v != null) f.SetValue(c, v);
			}
		}

		static void BuildGame()
		{
			GameObject cam = Make.Obj("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<CameraHandler>();
			cam.transform.position = new Vector3(0, 0, -10);
			GameObject events = Make.Obj("EventSystem");
			events.AddComponent<EventSystem>();

			// The Toolbox comes first, so its Awake sets up every manager before anything else wakes.
			// Its only children are the card feedback objects FeedbackData lists (GameSceneTown.cs).
			GameObject box = Make.Obj("Toolbox");
			tb = box.AddComponent<Toolbox>();
			box.AddComponent<DatasheetManager>().gamedata = GameData();
			box.AddComponent<ActionSpriteCache>();
			box.AddComponent<ActionPivotCache>();
			SimManager sim = box.AddComponent<SimManager>();
			mpm = box.AddComponent<MainPanelManager>();
			InputManager input = box.AddComponent<InputManager>();
			ActionsManager am = box.AddComponent<ActionsManager>();
			DialougueManager dm = box.AddComponent<DialougueManager>();
			box.AddComponent<DemographicManager>();
			tb.REVENUE_FEEDBACK = box.AddComponent<RevenueFeedback>();
			CivilianManager cm = box.AddComponent<CivilianManager>();
			box.AddComponent<EventDirectorManager>();
			box.AddComponent<AchievementManager>();
			TutorialManager tm = box.AddComponent<TutorialManager>();
			CoinManager coins = box.AddComponent<CoinManager>();
			box.AddComponent<SalesFeedbackManager>();
			SalesFeedbackManager2 sf2 = box.AddComponent<SalesFeedbackManager2>();
			SalesFeedbackElementManager sfe = box.AddComponent<SalesFeedbackElementManager>();
			StoreManager stores = box.AddComponent<StoreManager>();
			box.AddComponent<ObjectiveManager>();
			TutorialManager2 tm2 = box.AddComponent<TutorialManager2>();
			box.AddComponent<AdManager>();
			box.AddComponent<FeedbackData>();
			input.eventObj = events;
			input.enableBounds = true;

			GameObject canvas = UIObject("Canvas", null);
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<GraphicRaycaster>();
			ui = canvas.transform;
			spare = UIObject("Unused", ui, false).transform;

			// The turn and money readout (the info panel) and the buttons around it.
			InfoPanelManager info = UIComp<InfoPanelManager>("InfoPanels", ui);
			info.panelType = MainPanelManager.PanelType.info;
			info.clearStateAndDataOnClose = false;
			mpm.yearPanel = Anim("YearPanel", info.transform);
			info.TURN_MAIN = UIObject("TURN_MAIN", mpm.yearPanel.transform);
			info.turnTextObj = UITextObject("turnText", info.TURN_MAIN.transform);
			info.yearIndicatorText = UITextObject("Year", info.TURN_MAIN.transform);
			info.yearIndicator1 = UIObject("Q1", info.TURN_MAIN.transform, false);
			info.yearIndicator2 = UIObject("Q2", info.TURN_MAIN.transform, false);
			info.yearIndicator3 = UIObject("Q3", info.TURN_MAIN.transform, false);
			info.yearIndicator4 = UIObject("Q4", info.TURN_MAIN.transform, false);
			info.CASH_PANEL_MAIN = UIObject("CASH_PANEL_MAIN", info.transform);
			// The money text starts at the manager's placeholder amount, so it always parses.
			info.cashAmtText = info.moneyObj = UITextObject("Cash", info.CASH_PANEL_MAIN.transform);
			sim.CashAmtText = info.cashAmtText;
			sim.CashAmtText.AddComponent<Animator>();
			UIButton<SummaryButtonController>("QuarterSummaryButton", info.CASH_PANEL_MAIN.transform);
			mpm.actionBtn = UIButton<ActionButtonController>("ActionBtn", ui).gameObject;
			mpm.actionBtn.AddComponent<Animator>();
			// The info button opens the detail pages; the tutorial knows it as SummaryBtn.
			mpm.summaryBtn = UIButton<DetailsButtonController>("SummaryBtn", ui).gameObject;
			mpm.summaryBtn.AddComponent<Animator>();

			ActionPanel(am);
			SummaryPanel(info);
			DetailPanel();
			Objectives();
			Achievements();
			Dialogues(dm, tm, tm2);
			Reports();
			Notices();
			Sales(sf2, sfe);
			Settings();
			Stage2(tm2);
			Fill(mpm, spare);
			Fill(tm, spare);

			Town(box.transform, cm, coins, stores);
		}
	}
}
