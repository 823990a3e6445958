// Scene 1, the game (part): the panels of the game's canvas, their buttons and the prefabs they
// instantiate, wired to the managers' fields as the scripts read them.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Set by Achievements to the achievement list and read later by Settings for the free-gold
		/// button, so Achievements has to run before Settings; BuildGame calls them in that order.
		/// </summary>
		static GameObject achievementList;

		// Blank hidden objects for the named fields of c.
		static void Off(Component c, Transform p, params string[] fields)
		{
			// Each name is looked up as a public field through reflection, so a misspelt name
			// makes GetField return null and the build throws. Unlike Fill, Off overwrites a field
			// even if it is already set. The objects start inactive, so Driver's Show and Find
			// skip them until a script turns them on. Calling Off before Fill leaves those fields
			// set, and Fill then passes over them.
			foreach (string f in fields) c.GetType().GetField(f).SetValue(c, UIObject(f, p, false));
		}

		static void ActionPanel(ActionsManager am)
		{
			// Shown and hidden through its parent, the container the tutorial watches; cards come
			// and go under Cards.
			GameObject box = UIObject("ActionPanelContainer", ui, false);
			// The panel itself stays active under an inactive container, so turning the container
			// on is enough to show it and its cards.
			ActionPanelManager apm = UIComp<ActionPanelManager>("ActionPanel", box.transform);
			mpm.actionPanel = apm.gameObject;
			apm.ACTION_PANEL_CONTAINER = box;
			apm.cardParent = UIObject("Cards", apm.transform);
			// ActionsManager and ActionPanelManager share one ActionStack object.
			apm.actionStack = am.actionStack = UIObject("ActionStack", apm.transform);
			// The stack button starts inactive and is the only entry of actionStackBtn; its
			// CardName text is the label Show prints for it.
			CardStackButtonController stack = UIButton<CardStackButtonController>("CardStackButton", am.actionStack.transform, false);
			UIText("CardName", stack.transform);
			am.actionStackBtn = new[] { stack.gameObject };
			// Fill runs after the explicit assignments, so only fields still null get blank
			// objects. Those go under the hidden holder and never appear in a report.
			Fill(apm, spare);
			// The close button hangs on the container, not on the panel, so it shows whenever the
			// container does; its name starts with "Close", so UIButton gives it the close sound.
			UIButton<BackButtonController>("CloseActionPanelButton", box.transform);

			// The chosen card's details, with confirm and cancel.
			ActionInfoDetailPanelManager aid = UIComp<ActionInfoDetailPanelManager>("ActionInfoPanel", box.transform, false);
			tb.ACTION_INFO_DETAIL_PANEL_MANAGER = aid;
			aid.MAIN_OBJ = aid.gameObject;
			// The four background objects are hidden children of the info panel, set before Fill
			// so Fill does not replace them with visible blanks.
			Off(aid, aid.transform, "RESOURCE_BG_OBJ", "RESEARCH_BG_OBJ", "MARKETING_BG_OBJ", "PR_BG_OBJ");
			// The remaining fields get their blanks under the info panel itself, so their texts
			// read in a report once the panel is shown.
			Fill(aid, aid.transform);
			UIButton<ConfirmActionButtonController>("ConfirmActionButton", aid.transform);
			UIButton<CloseActionInfoDetailButtonController>("CloseActionInfoDetailButton", aid.transform);

			// The card and its parts, built per data sheet row by ActionsManager; built cards wait
			// in ActionAssets until the panel takes them.
			CardButtonController card = UIButton<CardButtonController>("Card", null);
			card.gameObject.AddComponent<ActionPropertiesMonoB>();
			card.gameObject.AddComponent<ActionAssetObj>();
			// The info button's actionMainObj points at the card root it sits under, which lets a
			// path such as "Card/CardInfoButton" name it.
			UIButton<CardInfoDetailButtonController>("CardInfoButton", card.transform).actionMainObj = card.gameObject;
			am.MAIN_CARD_PREFAB = Prefab(card.gameObject);
			ActionTitleObj title = UIComp<ActionTitleObj>("ActionTitle", null);
			title.ACTION_TITLE_TEXT = UITextObject("Title", title.transform);
			am.ACTION_TITLE_PREFAB = Prefab(title.gameObject);
			ActionCostsObj costs = UIComp<ActionCostsObj>("ActionCosts", null);
			costs.ACTION_COSTS_TEXT = UITextObject("Cost", costs.transform);
			am.ACTION_COSTS_PREFAB = Prefab(costs.gameObject);
			am.RESEARCH_BG_PREFAB = Prefab(UIComp<Image>("ResearchBG", null).gameObject);
			am.RESOURCE_BG_PREFAB = Prefab(UIComp<Image>("ResourceBG", null).gameObject);
			am.MARKETING_BG_PREFAB = Prefab(UIComp<Image>("MarketingBG", null).gameObject);
			am.PR_BG_PREFAB = Prefab(UIComp<Image>("PRBG", null).gameObject);
			am.ACTION_IMG_PREFAB = Prefab(UIComp<Image>("ActionImg", null).gameObject);
			// ActionAssets lies under the inactive holder, so cards parked there are inactive in
			// hierarchy and Driver can neither show nor press them.
			am.actionAssets = UIObject("ActionAssets", spare);

			// The notice for an unusable card starts hidden; its close button is wired to hide
			// this same object.
			GameObject ack = UIObject("AckUnuseable", ui, false);
			ack.AddComponent<AckUnuseable>().ACK_TEXT = UIText("Message", ack.transform);
			Close("CloseAckUnuseableButton", ack);
			mpm.ackUnuseable = ack;
		}

		static void SummaryPanel(InfoPanelManager info)
		{
			// The quarter's changed figures, shown inside its parent, four cells a row.
			GameObject parent = UIObject("SummaryPanelParent", ui, false);
			// Two levels start inactive here, the parent and the panel, so both must be turned on
			// before the summary reads.
			SummaryPanelManager sp = UIComp<SummaryPanelManager>("SummaryPanel", parent.transform, false);
			sp.panelType = MainPanelManager.PanelType.summary;
			sp.gridObj = UIObject("Grid", sp.transform);
			// Each summary cell is a bare Text prefab; the arrows are bare Images.
			sp.summaryElement = Prefab(UIComp<Text>("SummaryElement", null).gameObject);
			sp.GREEN_UP_ARROW_PREFAB = Prefab(UIComp<Image>("UpArrow", null).gameObject);
			sp.RED_DOWN_ARROW_PREFAB = Prefab(UIComp<Image>("DownArrow", null).gameObject);
			sp.INCRE_COLOR = Color.green;
			sp.DECRE_COLOR = Color.red;
			UIButton<ClosePanelButtonController>("ClosePanelButton", sp.transform).panelToClose = sp.gameObject;
			// Order matters to whatever indexes panelObj: the info panel is entry 0 and the
			// summary entry 1.
			mpm.panelObj = new[] { info.gameObject, sp.gameObject };
		}

		static void DetailPanel()
		{
			// The detail pages: the container the tutorial watches, the pages and their arrows.
			GameObject box = UIObject("DetailPanel", ui, false);
			// The pages object is active under the inactive container, as with the action panel.
			DetailPanelManager dp = UIComp<DetailPanelManager>("DetailPages", box.transform);
			tb.DETAIL_PANEL_MANAGER = dp;
			mpm.mainDetailPanel = dp.gameObject;
			dp.DETAIL_PANEL_CONTAINER = box;

			// Market share: one pie slice per cafe (the player's and the data sheet's three
			// competitors), a legend and a label per slice.
			MarketSharePanelManager ms = UIComp<MarketSharePanelManager>("MarketSharePage", dp.transform, false);
			DetailPanelObj page = ms.gameObject.AddComponent<DetailPanelObj>();
			// The market share page is flagged for both stages, while the store page below sets
			// only stage1.
			page.stage1 = page.stage2 = true;
			tb.MARKET_SHARE_PANEL_MANAGER = ms;
			ms.HEADER_TEXT = UITextObject("HEADER_TEXT", ms.transform);
			// The pie manager sits directly on the canvas, active, while its slice and legend
			// parents live inside the market share page.
			PieChartPanelManager pie = UIComp<PieChartPanelManager>("PieChartPanelManager", ui);
			pie.marketSharePieParent = UIObject("Pies", ms.transform);
			// Four slices, the player's first, each a plain Image under the pie parent.
			foreach (string n in new[] { "PieMe", "Pie1", "Pie2", "Pie3" }) UIComp<Image>(n, pie.marketSharePieParent.transform);
			pie.pieLegendParent = UIObject("Legend", ms.transform);
			GameObject legend = UIObject("PieLegend", null);
			UIComp<Image>("LegendImg", legend.transform);
			UIText("LegendText", legend.transform);
			pie.pieLegendPrefab = Prefab(legend);
			GameObject label = UIObject("PieLabel", null);
			UIText("Percent", label.transform);
			pie.PIE_TEXT_PREFAB = Prefab(label);

			// Store info: labour, demand and supply per store; a padlock per store not yet open.
			StorePanelManager st = UIComp<StorePanelManager>("StorePage", dp.transform, false);
			st.gameObject.AddComponent<DetailPanelObj>().stage1 = true;
			tb.STORE_PANEL_MANAGER = st;
			st.GRIDPARENT = RectAt("Grid", st.transform);
			st.GRID_ELEMENT_PREFAB = Prefab(UIComp<Text>("StoreCell", null).gameObject);
			// Three padlocks, named for stores 2 to 4.
			st.padlocks = new[] { UIObject("Padlock2", st.transform), UIObject("Padlock3", st.transform), UIObject("Padlock4", st.transform) };

			// The page array order is the paging order: index 0 market share, index 1 store info.
			dp.detailPanelPage = new[] { ms.gameObject, st.gameObject };
			ChangeDetailCatButtonController fwd = UIButton<ChangeDetailCatButtonController>("FwdBtn", dp.transform), back = UIButton<ChangeDetailCatButtonController>("BackBtn", dp.transform);
			fwd.fwd = 1;
			// FwdBtn steps by +1 and BackBtn by -1 through detailPanelPage.
			back.fwd = -1;
			UIButton<BackButtonController>("CloseDetailsButton", box.transform);
		}

		static ObjectivePanelItem Goal<C>(string n, Transform p) where C : ButtonController
		{
			// The controller type C decides what a press does, while the ObjectivePanelItem on the
			// same object holds its text and its three images.
			ObjectivePanelItem it = UIButton<C>(n, p).gameObject.AddComponent<ObjectivePanelItem>();
			it.OBJECTIVETEXT = UIText("OBJECTIVETEXT", it.transform);
			it.GREYOUT_IMG = UIComp<Image>("GREYOUT_IMG", it.transform);
			it.FILL_IMG = UIComp<Image>("FILL_IMG", it.transform);
			it.LOCK_IMG = UIComp<Image>("LOCK_IMG", it.transform);
			return it;
		}

		static void Objectives()
		{
			// The main objective on screen; it opens the sub-goals, each opens its details.
			ObjectivePanelManager op = UIComp<ObjectivePanelManager>("ObjectivePanel", ui);
			op.gameObject.AddComponent<Animator>();
			tb.OBJECTIVE_PANEL_MANAGER = op;
			mpm.objectivePanel = op.gameObject;
			op.MAIN_OBJECTIVE = Goal<ObjectiveMainButtonController>("ObjectiveMainButton", op.transform);
			// The dropdown starts hidden with the three sub-goals inside it; the expanded list
			// below holds a second set of the same three.
			op.OBJ_PANEL_DD = UIObject("OBJ_PANEL_DD", op.transform, false);
			op.MARKETSHAREOBJ_DD = Goal<ObjectItemButtonController>("MarketShareGoal", op.OBJ_PANEL_DD.transform);
			op.PATENTOBJ_DD = Goal<ObjectItemButtonController>("PatentGoal", op.OBJ_PANEL_DD.transform);
			op.SUPPLYMONO_DD = Goal<ObjectItemButtonController>("SupplyMonopolyGoal", op.OBJ_PANEL_DD.transform);
			op.OBJ_EXP_PANEL = UIObject("Objectives", op.transform, false);
			Transform exp = op.OBJ_EXP_PANEL.transform;
			op.OBJ_PANEL_HEADER = UIText("Header", exp);
			op.OBJ_PANEL_SUB_HEADER = UIText("SubHeader", exp);
			op.MARKETSHAREOBJ_EXP = Goal<ObjectItemButtonController>("MarketShareObjective", exp);
			op.PATENTOBJ_EXP = Goal<ObjectItemButtonController>("PatentObjective", exp);
			op.SUPPLYMONO_EXP = Goal<ObjectItemButtonController>("SupplyMonopolyObjective", exp);
			Close("CloseObjectivesButton", op.OBJ_EXP_PANEL);
			op.OBJ_EXP_DET_PANEL = UIObject("ObjectiveDetails", op.transform, false);
			// Fill places every objective field still unset under the details panel, so those
			// texts appear only when the details are opened.
			Fill(op, op.OBJ_EXP_DET_PANEL.transform);
			Close("CloseObjectiveDetailsButton", op.OBJ_EXP_DET_PANEL);
		}

		static void Achievements()
		{
			// The achievement button opens the list; items open their details; the completed and
			// revealed pop-ups come up during a turn.
			AchievementPanelManager ap = UIComp<AchievementPanelManager>("AchievementPanel", ui);
			mpm.achievementPanel = ap.gameObject;
			Transform t = ap.transform;
			ap.ACHIEVEMENT_PANEL_MAIN = UIObject("ACHIEVEMENT_PANEL_MAIN", t);
			// The list is shared by the panel manager, the open button and the free-gold button in
			// Settings.
			achievementList = ap.ACHIEVEMENT_PANEL_CONTAINER = UIObject("AchievementList", t, false);
			AchievementPanelButtonController open = UIButton<AchievementPanelButtonController>("AchievementPanelBtn", t);
			open.ACHIEVEMENT_ITEMS = achievementList;
			// One object serves as the panel's button field and as
			// MainPanelManager.achievementBtn.
			ap.ACHIEVEMENT_PANEL_BTN = mpm.achievementBtn = open.gameObject;
			open.gameObject.AddComponent<Animator>();
			ap.ACHIEVEMENT_ITEM_PARENT = UIObject("Items", achievementList.transform);
			Close("CloseAchieveExpandButton", achievementList);
			// The details sit inside the list, so they can show only while the list is open.
			ap.ACHIEVEMENT_PANEL_EXP_DETAILS = UIObject("AchievementDetails", achievementList.transform, false);
			Transform det = ap.ACHIEVEMENT_PANEL_EXP_DETAILS.transform;
			ap.ACHIEVEMENT_EXP_DET_LONGDESC = UIText("LongDesc", det);
			ap.ACHIEVEMENT_EXP_DET_HINT = UIText("Hint", det);
			ap.ACHIEVEMENT_EXP_DET_REWARD = UIText("Reward", det);
			Close("CloseAchievementDetailsButton", ap.ACHIEVEMENT_PANEL_EXP_DETAILS);
			ap.ACHIEVEMENT_COMPLETE_PANEL_MAIN = UIObject("AchievementCompleted", t, false);
			Transform c = ap.ACHIEVEMENT_COMPLETE_PANEL_MAIN.transform;
			// The completed and revealed pop-ups reuse the child names Name, Count and Fill; a
			// Driver path such as "AchievementRevealed/Name", or "Name#2", tells them apart.
			ap.ACHIEVEMENT_COMPLETE_NAME_TEXT = UIText("Name", c);
			ap.ACHIEVEMENT_COMPLETE_COUNT_TEXT = UIText("Count", c);
			ap.ACHIEVEMENT_COMPLETE_FILL = UIComp<Slider>("Fill", c);
			UIButton<AchievementFeedbackCloseButtonController>("AchievementCompletedButton", c).BUTTON_TYPE = AchievementFeedbackCloseButtonController.AchievementFeedbackBtnType.complete;
			ap.ACHIEVEMENT_REVEAL_PANEL_MAIN = UIObject("AchievementRevealed", t, false);
			Transform r = ap.ACHIEVEMENT_REVEAL_PANEL_MAIN.transform;
			ap.ACHIEVEMENT_REVEAL_NAME_TEXT = UIText("Name", r);
			ap.ACHIEVEMENT_REVEAL_COUNT_TEXT = UIText("Count", r);
			ap.ACHIEVEMENT_REVEAL_FILL = UIComp<Slider>("Fill", r);
			UIButton<AchievementFeedbackCloseButtonController>("AchievementRevealedButton", r).BUTTON_TYPE = AchievementFeedbackCloseButtonController.AchievementFeedbackBtnType.reveal;
			// Off sets this field as a hidden child before Fill, so Fill's later pass under the
			// holder skips it.
			Off(ap, t, "ACHIEVEMENT_MAIN_OBJECTIVE");
			Fill(ap, spare);

			AchievementItemButtonController item = UIButton<AchievementItemButtonController>("AchievementItem", null);
			AchievementPanelItem it = item.gameObject.AddComponent<AchievementPanelItem>();
			it.NAMETEXT = UIText("Name", it.transform);
			it.COUNTTEXT = UIText("Count", it.transform);
			it.FILL_IMAGE = UIComp<Image>("Fill", it.transform);
			// Each item copy starts with an empty fill bar.
			it.FILL_IMAGE.fillAmount = 0;
			Off(it, it.transform, "GREYOUT_BACKING", "LOCKIMG", "TROPHYIMG");
			ap.ACHIEVEMENT_ITEM_PREFAB = Prefab(item.gameObject);
		}

		// A box of DialougueManager.DLOG_BOXES: the dialogues whose ids start with prefix, paged
		// with its ok, next and previous buttons.
		static DialougueBox Dlog(string prefix, InfoDlogButtonController.BtnType ok)
		{
			DialougueBox d = UIComp<DialougueBox>("DialogBox" + prefix, ui, false);
			d.DATA_PREFIX = prefix;
			d.MAIN_CONTAINER = d.gameObject;
			d.BOXTEXT = UIText("Text", d.transform);
			InfoDlogButtonController b = UIButton<InfoDlogButtonController>(prefix + "DlogOkButton", d.transform);
			b.BTNTYPE = ok;
			b.MAIN_DIALOGUE_BOX = d;
			// Next and previous start inactive. The box keeps their UIButtonHandler components,
			// taken from the same objects, in NEXTBTN and PREVBTN.
			b = UIButton<InfoDlogButtonController>(prefix + "DlogNextButton", d.transform, false);
			b.BTNTYPE = InfoDlogButtonController.BtnType.next;
			b.MAIN_DIALOGUE_BOX = d;
			d.NEXTBTN = b.GetComponent<UIButtonHandler>();
			b = UIButton<InfoDlogButtonController>(prefix + "DlogPrevButton", d.transform, false);
			b.BTNTYPE = InfoDlogButtonController.BtnType.prev;
			b.MAIN_DIALOGUE_BOX = d;
			d.PREVBTN = b.GetComponent<UIButtonHandler>();
			return d;
		}

		static void Dialogues(DialougueManager dm, TutorialManager tm, TutorialManager2 tm2)
		{
			// The main box (info, hint and tutorial texts), with the small and board boxes of the
			// opening inside it; the close-all button ends the opening boxes.
			dm.dialogueBackground = UIObject("DialogueBackground", ui, false);
			// Everything the dialogue manager shows lives under MainDialogue, so each box needs
			// both it and its own object active to be seen.
			dm.mainDialogue = UIObject("MainDialogue", ui, false);
			Transform m = dm.mainDialogue.transform;
			dm.dialogueBox = UIObject("DialogueBox", m, false);
			dm.textPanel = UIObject("textPanel", dm.dialogueBox.transform);
			dm.textPanelShadow = UIObject("textPanelShadow", dm.dialogueBox.transform);
			dm.dialougueText = UITextObject("DialogueText", dm.dialogueBox.transform);
			dm.dialogueOkBox = UIObject("DialogueOkBox", m, false);
			UIButton<DialougueButtonController>("DialougueOkButton", dm.dialogueOkBox.transform).btnType = DialougueButtonController.DialougueBtnType.OK;
			dm.DIALOUGUE_PREV_NEXT_BOX = UIObject("DialoguePrevNextBox", m, false);
			DialougueButtonController b = UIButton<DialougueButtonController>("DialouguePrevButton", dm.DIALOUGUE_PREV_NEXT_BOX.transform);
			b.btnType = DialougueButtonController.DialougueBtnType.Previous;
			dm.DIALOUGUE_PREV_BTN_OBJ = b.GetComponent<UIButtonHandler>();
			b = UIButton<DialougueButtonController>("DialougueNextButton", dm.DIALOUGUE_PREV_NEXT_BOX.transform);
			b.btnType = DialougueButtonController.DialougueBtnType.Next;
			dm.DIALOUGUE_NXT_BTN_OBJ = b.GetComponent<UIButtonHandler>();
			dm.SMALL_DIALOUGUE_BOX = UIObject("SmallDialogueBox", m, false);
			Transform s = dm.SMALL_DIALOUGUE_BOX.transform;
			dm.smallDialogueTextPanel = UIObject("smallDialogueTextPanel", s);
			dm.smallDialogueTextPanelShadow = UIObject("smallDialogueTextPanelShadow", s);
			dm.SMALL_DIALOUGUE_TEXT = UIText("SmallDialogueText", s);
			// The small box's Text is held twice, as the component and as its GameObject.
			dm.smallDialougueText = dm.SMALL_DIALOUGUE_TEXT.gameObject;
			dm.BOARD_BOX = UIObject("BoardBox", m, false);
			BoardBoxObj board = dm.BOARD_BOX.AddComponent<BoardBoxObj>();
			// The board box component is set both on the Toolbox and as a child of the dialogue
			// manager's BOARD_BOX.
			tb.BOARD_BOX_OBJ = board;
			board.BOARD_HEADER_TEXT = UIText("BoardHeader", dm.BOARD_BOX.transform);
			dm.BOARD_TEXT = UIText("BoardText", dm.BOARD_BOX.transform);
			// The close-all button starts hidden inside the main dialogue.
			dm.CLOSE_EVERYTHING_BUTTON = UIButton<CloseAllDialougueButtonController>("CloseAllDialougueButton", m, false).gameObject;

			// Lessons (L, Y): text, header and the ok/next button; the lesson asset holds the
			// pictures, one child per dialogue id, M0002 takes a copy of the market share page.
			dm.LESSON_MAIN_OBJ = UIObject("LessonBox", ui, false);
			Transform l = dm.LESSON_MAIN_OBJ.transform;
			dm.LESSON_BOX_HEADER_TITLE_TEXT_OBJ = UITextObject("LessonHeader", l);
			dm.lessonText = UITextObject("LessonText", l);
			// The button is built first, and the lesson button text is a child of it, so the text
			// travels with the button.
			dm.lessonBtnText = UITextObject("LessonButtonText", UIButton<LessonButtonController>("LessonButton", l).transform);
			dm.lessonAsset = Anim("LessonAsset", ui);
			UIObject("M0001", dm.lessonAsset.transform, false);
			// M0002 carries a Chart child for the market share copy; both lesson pictures start
			// hidden under an active lesson asset.
			UIObject("Chart", UIObject("M0002", dm.lessonAsset.transform, false).transform);

			dm.DLOG_BOXES = new[] { Dlog("I", InfoDlogButtonController.BtnType.ok), Dlog("D", InfoDlogButtonController.BtnType.durEffect) };

			// The cafe-name box (N): prompt, then the reply with the name.
			InputTextFieldPanelManager inp = UIComp<InputTextFieldPanelManager>("InputPanel", ui, false);
			tb.INPUT_TEXTFIELD_PANEL_MANAGER = inp;
			inp.MAIN_OBJ = inp.gameObject;
			inp.INPUT_INS_TEXT_OBJ = UITextObject("Prompt", inp.transform);
			// The input field is the object Driver's "type CafeNameInput NAME" command fills.
			inp.INPUT_TXT_TEXT_OBJ = UIComp<InputField>("CafeNameInput", inp.transform).gameObject;
			UIButton<InputPanelButtonController>("InputPanelButton", inp.transform);

			// The tutorial's hand, one mask per step and the hand's anchor per step ("<mask>Anc",
			// pointing from its first child).
			tm.DUDEBOX = RectAt("DUDEBOX", ui);
			tm.ARROW = RectAt("TutorialHand", ui);
			tm.ARROW.gameObject.AddComponent<Animator>();
			tm.ARROW.gameObject.AddComponent<Image>();
			// The hand is switched off only after its Animator and Image are added, so it starts
			// hidden but complete.
			tm.ARROW.gameObject.SetActive(false);
			tm.MASKPARENT = UIObject("Masks", ui).transform;
			tm.ARROW_ANCHOR_PARENT = UIObject("HandAnchors", ui).transform;
			// Masks, x and y are read by the same index, so the three arrays must stay the same
			// length. For index 2, MaskInfoArrow gets the anchor "MaskInfoArrowAnc", whose child
			// Point sits at (-600, -100).
			string[] masks = { "MaskAction", "MaskInfo", "MaskInfoArrow", "MaskAchieve", "MaskAchieveClose", "MaskHire" };
			float[] x = { 700, 800, -600, 800, 600, -300 }, y = { -450, 300, -100, 450, 300, -200 };
			for (int i = 0; i < masks.Length; i++)
			{
				// Each mask starts hidden, while its anchor stays active, and the hand is pointed
				// from the anchor's first child, Point.
				UIObject(masks[i], tm.MASKPARENT, false);
				RectAt("Point", UIObject(masks[i] + "Anc", tm.ARROW_ANCHOR_PARENT).transform, x[i], y[i]);
			}
			// The three speech-box anchors sit at (-600, 0), (0, 0) and (0, -300) on the canvas.
			tm.DUDEBOX_ANC_LEFT = RectAt("DUDEBOX_ANC_LEFT", ui, -600, 0);
			tm.DUDEBOX_ANC_MID = RectAt("DUDEBOX_ANC_MID", ui);
			tm.DUDEBOX_ANC_BTM = RectAt("DUDEBOX_ANC_BTM", ui, 0, -300);
		}

		static void Reports()
		{
			// End of quarter: the report of this and last quarter's figures.
			QuarterlyReportPanelManager q = UIComp<QuarterlyReportPanelManager>("QuarterlyReportPanel", ui, false);
			// With labels on and texts off, only Text fields get a label parent. A field named
			// NET_PROFIT_OBJ, for instance, would sit under a label reading "Net profit", because
			// "_OBJ" is dropped, underscores become spaces and the first letter is raised.
			Fill(q, q.transform, false, true);
			UIButton<CloseQuarterPanelButtonController>("CloseQuarterPanelButton", q.transform);

			// End of year: the money chart (its dots show their quarter), the yearly summary it
			// opens, and the button that closes both and goes on.
			HistoricalPanelManager h = UIComp<HistoricalPanelManager>("HistoricalPanel", ui, false);
			tb.HISTORICAL_PANEL_MANAGER = h;
			h.MAIN_OBJ = h.gameObject;
			h._titleHeader = UIText("Title", h.transform);
			h.LINEPARENT = RectAt("Chart", h.transform);
			// The chart parent is given an 800 by 300 size, where a fresh RectTransform would have
			// none.
			h.LINEPARENT.sizeDelta = new Vector2(800, 300);
			// Data dots are button prefabs, so each dot drawn can be pressed.
			HistDataDotButtonController dot = UIButton<HistDataDotButtonController>("HistDataDot", null);
			h.POINT_IMG_PREFAB = Prefab(dot.gameObject);
			h.LINE_IMG_PREFAB = Prefab(UIComp<Image>("Line", null).gameObject);
			// The info bubble is not registered as a prefab: it is a hidden child of the panel,
			// holding one Text.
			h.DATA_INFO_BUBBLE_PREFAB = UIObject("DataInfoBubble", h.transform, false);
			UIText("Text", h.DATA_INFO_BUBBLE_PREFAB.transform);
			EasyPanelButtonController next = UIButton<EasyPanelButtonController>("YearSummaryButton", h.transform);
			UIButton<CloseYearSummaryButtonController>("CloseYearSummaryButton", h.transform);
			YearlySummaryPanelManager ys = UIComp<YearlySummaryPanelManager>("YearlySummaryPanel", ui, false);
			tb.YEARLY_SUMMARY_PANEL_MANAGER = ys;
			// One object serves as the yearly summary's main object and as the panel
			// YearSummaryButton opens.
			next.PANEL = ys.MAIN_YEARLY_SUMMARY_OBJ = ys.gameObject;
			// Texts on means GameObject fields also get a Text, and labels puts each under a label
			// named from its field.
			Fill(ys, ys.transform, true, true);

			ProfitStatePanelManager ps = UIComp<ProfitStatePanelManager>("ProfitStatePanel", ui, false);
			tb.PROFIT_STATE_PANEL_MANAGER = ps;
			ps.PARENT_MAIN_OBJ = ps.gameObject;
			// The two arrows are hidden children set before Fill, so Fill's texts do not replace
			// them.
			Off(ps, ps.transform, "ARROW_DOWN_OBJ", "ARROW_UP_OBJ");
			Fill(ps, ps.transform, true, true);
			UIButton<CloseProfitStateButtonController>("CloseProfitStateButton", ps.transform);

			// The next-turn banner and the revenue bars.
			mpm.TURN_FB_MAIN_OBJ = UIObject("NextTurn", ui, false);
			mpm.TURN_FB_YEAR_TEXT = UIText("Year", mpm.TURN_FB_MAIN_OBJ.transform);
			mpm.TURN_FB_QUARTER_TEXT = UIText("Quarter", mpm.TURN_FB_MAIN_OBJ.transform);
			RevenueFeedback rf = tb.REVENUE_FEEDBACK;
			// Profit and Loss each get four sliders named Q1 to Q4, one per quarter.
			rf.MAIN_REVENUE_CONTAINER_OBJ = UIObject("RevenueBars", ui, false);
			rf.BAR_PARENT_PROFIT = UIObject("Profit", rf.MAIN_REVENUE_CONTAINER_OBJ.transform);
			rf.BAR_PARENT_LOSS = UIObject("Loss", rf.MAIN_REVENUE_CONTAINER_OBJ.transform);
			for (int i = 1; i <= 4; i++)
			{
				UIComp<Slider>("Q" + i, rf.BAR_PARENT_PROFIT.transform);
				UIComp<Slider>("Q" + i, rf.BAR_PARENT_LOSS.transform);
			}

			// These two set their references (and the summary its first-enable flag) while hidden.
			Make.Obj("ForceAwake").AddComponent<ForceAwake>().objs = new[] { q.gameObject, ys.gameObject };
		}

		static GameObject Pip(string n)
		{
			// Each research pip is an Animator object with one Fill image, registered as a prefab.
			GameObject g = Anim(n, null);
			UIComp<Image>("Fill", g.transform);
			return Prefab(g);
		}

		static void Notices()
		{
			// New card (research complete first for research cards) and disabled card notices,
			// each showing a copy of the card; the research counter.
			NewCardAckPanelManager nc = UIComp<NewCardAckPanelManager>("NewCardAckPanel", ui, false);
			nc.gameObject.AddComponent<Animator>();
			tb.NEWCARD_ACK_PANEL_MANAGER = nc;
			nc.NEW_CARD_ACK_MAIN_CONTAINER = nc.gameObject;
			// Research-complete and new-card parts are hidden children of one hidden panel; both
			// levels must be shown.
			nc.RESEARCH_COMPLETE_PANEL = UIObject("ResearchComplete", nc.transform, false);
			nc.BIG_CARD_INFO_IMG = UIComp<Image>("BigCard", nc.RESEARCH_COMPLETE_PANEL.transform);
			nc.NEW_CARD_ACK_PANEL = UIObject("NewCard", nc.transform, false);
			Transform t = nc.NEW_CARD_ACK_PANEL.transform;
			nc.NEW_CARD_CARD_NAME_TEXT = UIText("CardName", t);
			nc.NEW_CARD_ACK_TEXT = UIText("Message", t);
			nc.NEW_CARD_ANCHOR_POS_OBJ = UIObject("CardAnchor", t);
			// This close button hides the whole notice panel, not only the new-card part.
			UIButton<NewCardAckPanelCloseButtonController>("NewCardAckPanelCloseButton", t).panelToClose = nc.gameObject;

			DisableAckPanelManager dc = UIComp<DisableAckPanelManager>("DisableCardAckPanel", ui, false);
			tb.DISABLE_ACK_PANEL_MANAGER = dc;
			dc.DISABLE_CARD_ACK_MAIN_OBJ = dc.gameObject;
			dc.DISABLE_CARD_CARD_NAME_TEXT = UIText("CardName", dc.transform);
			dc.DISABLE_CARD_ACK_TEXT = UIText("Message", dc.transform);
			dc.DISABLE_CARD_ANCHOR_POS_OBJ = UIObject("CardAnchor", dc.transform);
			UIButton<DisableCardAckPanelCloseButtonController>("DisableCardAckPanelCloseButton", dc.transform).panelToClose = dc.gameObject;

			ResearchCounterHandler rc = UIComp<ResearchCounterHandler>("ResearchCounter", ui, false);
			tb.RESEARCH_COUNTER_HANDLER = rc;
			rc.RESEARCH_ELEMENT_PARENT = UIObject("Turns", rc.transform);
			rc.RESEARCH_START_PREFAB = Pip("ResearchStart");
			rc.RESEARCH_ELEMENT_PREFAB = Pip("ResearchTurn");
			rc.RESEARCH_END_PREFAB = Pip("ResearchEnd");
			// The particle object is only a hidden placeholder object on the canvas.
			rc.researchParticleSystem = UIObject("ResearchParticles", ui, false);

			// Win and lose panels of both stages.
			WinLoseGameManager wl = UIComp<WinLoseGameManager>("WinLoseGameManager", ui);
			Transform w = wl.transform;
			wl.WIN_GAME_PANEL = UIObject("WinGamePanel", w, false);
			UIButton<WinGameContinueButtonController>("WinGameContinueButton", wl.WIN_GAME_PANEL.transform).winGamePanel = wl.WIN_GAME_PANEL;
			// The stage 1 lose panel lives under the win/lose manager but is held by
			// MainPanelManager.
			mpm.loseGamePanel = UIObject("LoseGamePanel", w, false);
			UIButton<GameOverQuitButtonController>("GameOverQuitButton", mpm.loseGamePanel.transform);
			UIButton<GameOverTryAgainButtonController>("GameOverTryAgainButton", mpm.loseGamePanel.transform);
			wl.WIN_GAME_PANEL_STAGE2 = UIObject("WinGamePanel2", w, false);
			UIButton<WinGameContinueButtonController>("WinGameContinueButton2", wl.WIN_GAME_PANEL_STAGE2.transform).winGamePanel = wl.WIN_GAME_PANEL_STAGE2;
			wl.LOSE_GAME_PANEL_STAGE2 = UIObject("LoseGamePanel2", w, false);
			Transform l = wl.LOSE_GAME_PANEL_STAGE2.transform;
			// The two parts of the stage 2 lose panel are hidden children, and so are its retry
			// and quit buttons.
			Off(wl, l, "LOSE_GAME_PANEL_STAGE2_PART1", "LOSE_GAME_PANEL_STAGE2_PART2");
			wl.LOSE_GAME_PANEL_RETRY_BTN = UIButton<GameOverTryAgainButtonController>("GameOverTryAgainButton2", l, false).gameObject;
			wl.LOSE_GAME_PANEL_QUIT_BTN = UIButton<GameOverQuitButtonController>("GameOverQuitButton2", l, false).gameObject;
		}

		static GameObject SalesRow(string n)
		{
			// Each row is a root object with Category and Figure texts, registered as a prefab.
			SalesFeedbackObj s = UIComp<SalesFeedbackObj>(n, null);
			s.CATEGORY = UIText("Category", s.transform);
			s.FIGURE = UIText("Figure", s.transform);
			s.gameObject.AddComponent<Animator>();
			s.gameObject.AddComponent<SalesRowClipEnd>();
			return Prefab(s.gameObject);
		}

		// The row's clip is art, missing here; its end, an event calling SalesFeedbackObj.destroyPrefab,
		// comes as long after the row as the feedback waits after its last row.
		sealed class SalesRowClipEnd : MonoBehaviour
		{
			/// <summary>
			/// Invoke runs End two seconds after the row starts, in game time, so it advances only
			/// as Driver steps frames.
			/// </summary>
			void Start() { Invoke("End", 2f); }
			/// <summary>
			/// Ends the row the way its clip-end event would.
			/// </summary>
			void End() { GetComponent<SalesFeedbackObj>().destroyPrefab(); }
		}

		static RectTransform Rows(string n, Transform p)
		{
			RectTransform r = RectAt(n, p);
			// The grid lays rows out in 400 by 60 cells, one after another.
			r.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(400, 60);
			return r;
		}

		static void Sales(SalesFeedbackManager2 sf2, SalesFeedbackElementManager sfe)
		{
			// The costs rows that drop in after the customers' coins: they come in from START_POINT
			// to END_POINT and go as their clips end.
			Transform s = UIObject("SalesFeedback", ui).transform;
			// Two prefabs of the same shape: SalesRow for costs and RevenueRow for the green
			// variant.
			sf2.SALES_FEEDBACK_ELEMENT_PREFAB = SalesRow("SalesRow");
			sf2.SALES_FEEDBACK_ELEMENT_PREFAB_GREEN = SalesRow("RevenueRow");
			sf2.SALES_FEEDBACK_ANCHOR = Rows("Rows", s);
			// The start point is 300 units above the end point, which sits at the origin of the
			// SalesFeedback object.
			sf2.START_POINT = RectAt("START_POINT", s, 0, 300);
			sf2.END_POINT = RectAt("END_POINT", s);
			// The element manager's rows go under the hidden holder, so nothing it adds appears in
			// a report.
			sfe.SALES_FEEDBACK_ANCHOR = Rows("Rows2", spare);
		}

		static void Settings()
		{
			// The settings panel: one checkbox row per Constants.SettingsList entry, defaults, music
			// volume, screenshot, web page, and the dev and debug panels behind the cheats.
			SettingsManager sm = UIComp<SettingsManager>("SettingsManager", ui);
			GameObject panel = UIObject("SettingsPanel", ui, false);
			Transform p = panel.transform;
			SettingsButtonController open = UIButton<SettingsButtonController>("SettingsButton", ui);
			open.settingsPanel = panel;
			mpm.settingsBtn = open.gameObject;
			mpm.settingsBtn.AddComponent<Animator>();
			sm.optionsGroup = UIObject("Options", p);
			// A row's settingIndex is its place in this array; CheatsCheckbox gets 4. Reordering
			// the names changes what each checkbox toggles.
			string[] rows = { "BatterySaving", "Sepia", "Raycasting", "Canvas", "Cheats", "BuildingShadows", "CivilianShadows", "GlobalWarming", "UltraBatterySaving", "DrawCivilians", "TutorialMode" };
			for (int i = 0; i < rows.Length; i++)
			{
				SettingsCheckboxButtonController c = UIButton<SettingsCheckboxButtonController>(rows[i] + "Checkbox", sm.optionsGroup.transform);
				c.settingsManager = sm;
				c.settingData = c.gameObject.AddComponent<SettingData>();
				c.settingData.settingIndex = i;
				// The tick reads as a word under its checkbox.
				c.settingData.tick = UIObject("Tick", c.transform, false);
				c.settingData.tick.AddComponent<Text>().text = "ticked";
			}
			UIButton<DefaultSettingsButtonControllerSe>("DefaultSettingsButton", p).settingsManager = sm;
			sm.musicScrollBar = UIComp<Scrollbar>("MusicScrollbar", p);
			// The value is set to 1 before the listener is added, so setting the start value does
			// not call changeMusicVol.
			sm.musicScrollBar.value = 1;
			sm.musicScrollBar.onValueChanged.AddListener(v => sm.changeMusicVol());
			sm.canvas = ui.gameObject;
			UIButton<ScreenShotButtonController>("ScreenShotButton", p);
			UIButton<OpenUrlButtonController>("OpenUrlButton", p).URL = "https://game.learning-portal.example";

			DevPanel dev = UIComp<DevPanel>("DevPanel", ui, false);
			Fill(dev, dev.transform, false, true);
			UIButton<EasyPanelButtonController>("DevPanelButton", p).PANEL = dev.gameObject;
			FreeGoldButtonController gold = UIButton<FreeGoldButtonController>("FreeGoldButton", dev.transform);
			// The free-gold button is given the dev panel as its MetricsPanel and the achievement
			// list from Achievements.
			gold.MetricsPanel = dev.gameObject;
			gold.achievementPanel = achievementList;
			DevPanel2 dev2 = UIComp<DevPanel2>("DevPanel2", ui, false);
			dev2.GRID_PARENT = UIObject("Grid", dev2.transform);
			// Each cell of the second dev panel is a bare Text prefab under its Grid.
			dev2.GRID_ELEMENT = Prefab(UIComp<Text>("DevCell", null).gameObject);
			UIButton<EasyPanelButtonController>("DevPanel2Button", p).PANEL = dev2.gameObject;
			DebugPanel debug = UIComp<DebugPanel>("DebugPanel", ui);
			// The debug panel stays active, but its message object starts hidden with a
			// CanvasGroup; DebugPanelButton opens that message, not the panel.
			debug.debugPanel = UIObject("DebugMessage", debug.transform, false);
			debug.debugPanel.AddComponent<CanvasGroup>();
			debug.debugText = UIText("Text", debug.debugPanel.transform);
			UIButton<EasyPanelButtonController>("DebugPanelButton", p).PANEL = debug.debugPanel;
			settings = sm;

			// Its source plays the music on awake (the clip is art, missing here); the sounds play over it.
			GameObject audio = Make.Obj("AudioPlayer");
			audio.AddComponent<AudioSource>();
			AudioPlayer player = audio.AddComponent<AudioPlayer>();
			// Twelve slots, each holding an AudioClip object, so any index from 0 to 11 finds one.
			player.audioClips = new AudioClip[12];
			for (int i = 0; i < 12; i++) player.audioClips[i] = new AudioClip();
		}

		static SettingsManager settings;

		static void Stage2(TutorialManager2 tm2)
		{
			// Consumer happiness (stage 2), hidden in stage 1 by MainPanelManager.
			mpm.happinessPanel = Anim("HappinessPanel", ui);
			Transform h = mpm.happinessPanel.transform;
			tm2.HAPPINESS_RATING_ANCHOR = RectAt("HAPPINESS_RATING_ANCHOR", h);
			tm2.HAPPINESS_RATING_ANCHOR_ABOVE_DIALOGUE = RectAt("HAPPINESS_RATING_ANCHOR_ABOVE_DIALOGUE", h);
			// The rating panel starts hidden under the first anchor; the tutorial holds the same
			// transform as HAPPINESS_RATING_PANEL.
			mpm.happinessRatingPanel = UIObject("HappinessRating", tm2.HAPPINESS_RATING_ANCHOR, false);
			tm2.HAPPINESS_RATING_PANEL = mpm.happinessRatingPanel.transform;
			Transform r = tm2.HAPPINESS_RATING_PANEL;
			mpm.happinessBarBackground = UIComp<Slider>("BarBack", r);
			mpm.happinessBarForeground = UIComp<Slider>("Bar", r);
			mpm.happinessBarImage = UIComp<Image>("BarFill", r);
			mpm.happinessText = UIText("Happiness", r);
			mpm.currentFace = UIComp<Image>("Face", r);
			mpm.flashEffect = mpm.currentFace.gameObject.AddComponent<FlashingEffect>();
			// Five face slots, all left null.
			mpm.happinessFaces = new Sprite[5];
			// The faces span happiness 50 (regulation) to 100: face index = (happiness - 50) * 5 / 50.
			mpm.happinessRange = 50;
			mpm.animationSpeed = mpm.animationDuration = 1;
			mpm.flashingDelay = 0.5f;
			tm2.CONSHAPPY_HANDOBJ = Anim("ConsumerHappinessHand", h, false);

			// The survey (the details button opens it in stage 2) and the charts it draws.
			SurveyPanelManager sv = UIComp<SurveyPanelManager>("SurveyPanel", ui, false);
			tb.SURVEY_PANEL_MANAGER = sv;
			sv.MAIN_CONTAINER = sv.gameObject;
			Fill(sv, sv.transform);
			// Only the previous arrows set their flags; the next arrows keep the controllers'
			// defaults.
			UIButton<SurveyTypeArrowButtonController>("SurveyTypePrevButton", sv.transform).goPrev = true;
			UIButton<SurveyTypeArrowButtonController>("SurveyTypeNextButton", sv.transform);
			UIButton<SurveyDistButtonController>("SurveyDistPrevButton", sv.transform).isPrev = true;
			UIButton<SurveyDistButtonController>("SurveyDistNextButton", sv.transform);
			UIButton<CloseSurveyButtonController>("CloseSurveyButton", sv.transform).SURVEYPANEL = sv.gameObject;
			UIButton<InfoPanel2NextButtonController>("InfoPanel2NextButton", sv.transform);
			ChartManager ch = UIComp<ChartManager>("ChartManager", ui);
			GameObject pie = UIObject("Pie", null);
			pie.AddComponent<Image>();
			PieObj po = pie.AddComponent<PieObj>();
			po.TEXTANCHORPARENT = RectAt("Anchor", pie.transform);
			po.PIETEXT = UIText("Percent", po.TEXTANCHORPARENT);
			ch.PIE_PREFAB = Prefab(pie);
			HBarObj hb = UIComp<HBarObj>("HBar", null);
			Fill(hb, hb.transform);
			ch.BAR_PREFAB = Prefab(hb.gameObject);
			VBarObj vb = UIComp<VBarObj>("VBar", null);
			Fill(vb, vb.transform);
			// The plain and inverted vertical bars share one prefab.
			ch.VBAR_PREFAB = ch.VBAR_PREFAB_INVERT = Prefab(vb.gameObject);
			ch.BAR_TEXT = Prefab(UIComp<Text>("ChartText", null).gameObject);
			LegendObj lg = UIComp<LegendObj>("ChartLegend", null);
			lg.gameObject.AddComponent<Image>();
			Fill(lg, lg.transform);
			ch.LEGEND_PREFAB = Prefab(lg.gameObject);
			ch.MANUAL_PIE_KEYS = new[] { "Youth", "Adult", "Senior" };
			// Keys and colours pair by index: Youth red, Adult green, Senior blue.
			ch.MANUAL_PIE_COLORS = new[] { Color.red, Color.green, Color.blue };

			// The demographic tables: texts move from the pool to the grid; category and district
			// buttons page through them.
			GameObject demo = UIObject("DemographicPanel", ui, false);
			// No field of DemoPanelManager is set here; the pool of forty Cell texts and the Grid
			// are plain children of the panel.
			demo.AddComponent<DemoPanelManager>();
			mpm.demographicPanel = demo;
			Transform pool = UIObject("Textpool", demo.transform).transform;
			for (int i = 0; i < 40; i++) UIText("Cell", pool);
			UIObject("Grid", demo.transform);
			UIButton<DemoCatButtonController>("DemoCatNextButton", demo.transform).fwd = 1;
			UIButton<DemoCatButtonController>("DemoCatPrevButton", demo.transform).fwd = -1;
			UIButton<DemoNavButtonController>("DemoNavNextButton", demo.transform).goFwd = true;
			UIButton<DemoNavButtonController>("DemoNavPrevButton", demo.transform);
			// A settings button controller is reused to open the demographic panel through its
			// settingsPanel field.
			UIButton<SettingsButtonController>("DemographicButton", h).settingsPanel = demo;
			// The close button hides the demographic panel it sits on.
			Close("CloseDemographicButton", demo);
		}
	}
}
