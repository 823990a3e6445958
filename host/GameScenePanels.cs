// Scene 1, the game (part): the panels of the game's canvas, their buttons and the prefabs they
// instantiate, wired to the managers' fields as the scripts read them.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static GameObject achievementList;

		// Blank hidden objects for the named fields of c.
		static void Off(Component c, Transform p, params string[] fields)
		{
			foreach (string f in fields) c.GetType().GetField(f).SetValue(c, O(f, p, false));
		}

		static void ActionPanel(ActionsManager am)
		{
			// Shown and hidden through its parent, the container the tutorial watches; cards come
			// and go under Cards.
			GameObject box = O("ActionPanelContainer", ui, false);
			ActionPanelManager apm = A<ActionPanelManager>("ActionPanel", box.transform);
			mpm.actionPanel = apm.gameObject;
			apm.ACTION_PANEL_CONTAINER = box;
			apm.cardParent = O("Cards", apm.transform);
			apm.actionStack = am.actionStack = O("ActionStack", apm.transform);
			CardStackButtonController stack = B<CardStackButtonController>("CardStackButton", am.actionStack.transform, false);
			T("CardName", stack.transform);
			am.actionStackBtn = new[] { stack.gameObject };
			Fill(apm, spare);
			B<BackButtonController>("CloseActionPanelButton", box.transform);

			// The chosen card's details, with confirm and cancel.
			ActionInfoDetailPanelManager aid = A<ActionInfoDetailPanelManager>("ActionInfoPanel", box.transform, false);
			tb.ACTION_INFO_DETAIL_PANEL_MANAGER = aid;
			aid.MAIN_OBJ = aid.gameObject;
			Off(aid, aid.transform, "RESOURCE_BG_OBJ", "RESEARCH_BG_OBJ", "MARKETING_BG_OBJ", "PR_BG_OBJ");
			Fill(aid, aid.transform);
			B<ConfirmActionButtonController>("ConfirmActionButton", aid.transform);
			B<CloseActionInfoDetailButtonController>("CloseActionInfoDetailButton", aid.transform);

			// The card and its parts, built per data sheet row by ActionsManager; built cards wait
			// in ActionAssets until the panel takes them.
			CardButtonController card = B<CardButtonController>("Card", null);
			card.gameObject.AddComponent<ActionPropertiesMonoB>();
			card.gameObject.AddComponent<ActionAssetObj>();
			B<CardInfoDetailButtonController>("CardInfoButton", card.transform).actionMainObj = card.gameObject;
			am.MAIN_CARD_PREFAB = P(card.gameObject);
			ActionTitleObj title = A<ActionTitleObj>("ActionTitle", null);
			title.ACTION_TITLE_TEXT = TO("Title", title.transform);
			title.ACTION_INFO_BTN = O("ACTION_INFO_BTN", title.transform);
			am.ACTION_TITLE_PREFAB = P(title.gameObject);
			ActionCostsObj costs = A<ActionCostsObj>("ActionCosts", null);
			costs.ACTION_COSTS_TEXT = TO("Cost", costs.transform);
			am.ACTION_COSTS_PREFAB = P(costs.gameObject);
			am.RESEARCH_BG_PREFAB = P(A<Image>("ResearchBG", null).gameObject);
			am.RESOURCE_BG_PREFAB = P(A<Image>("ResourceBG", null).gameObject);
			am.MARKETING_BG_PREFAB = P(A<Image>("MarketingBG", null).gameObject);
			am.PR_BG_PREFAB = P(A<Image>("PRBG", null).gameObject);
			am.ACTION_IMG_PREFAB = P(A<Image>("ActionImg", null).gameObject);
			am.actionAssets = O("ActionAssets", spare);

			GameObject ack = O("AckUnuseable", ui, false);
			ack.AddComponent<AckUnuseable>().ACK_TEXT = T("Message", ack.transform);
			Close("CloseAckUnuseableButton", ack);
			mpm.ackUnuseable = ack;
		}

		static void SummaryPanel(InfoPanelManager info)
		{
			// The quarter's changed figures, shown inside its parent, four cells a row.
			GameObject parent = O("SummaryPanelParent", ui, false);
			SummaryPanelManager sp = A<SummaryPanelManager>("SummaryPanel", parent.transform, false);
			sp.panelType = MainPanelManager.PanelType.summary;
			sp.gridObj = O("Grid", sp.transform);
			sp.summaryElement = P(A<Text>("SummaryElement", null).gameObject);
			sp.GREEN_UP_ARROW_PREFAB = P(A<Image>("UpArrow", null).gameObject);
			sp.RED_DOWN_ARROW_PREFAB = P(A<Image>("DownArrow", null).gameObject);
			sp.INCRE_COLOR = Color.green;
			sp.DECRE_COLOR = Color.red;
			B<ClosePanelButtonController>("ClosePanelButton", sp.transform).panelToClose = sp.gameObject;
			mpm.panelObj = new[] { info.gameObject, sp.gameObject };
		}

		static void DetailPanel()
		{
			// The detail pages: the container the tutorial watches, the pages and their arrows.
			GameObject box = O("DetailPanel", ui, false);
			DetailPanelManager dp = A<DetailPanelManager>("DetailPages", box.transform);
			tb.DETAIL_PANEL_MANAGER = dp;
			mpm.mainDetailPanel = dp.gameObject;
			dp.DETAIL_PANEL_CONTAINER = box;

			// Market share: one pie slice per cafe (the player's and the data sheet's three
			// competitors), a legend and a label per slice.
			MarketSharePanelManager ms = A<MarketSharePanelManager>("MarketSharePage", dp.transform, false);
			DetailPanelObj page = ms.gameObject.AddComponent<DetailPanelObj>();
			page.stage1 = page.stage2 = true;
			tb.MARKET_SHARE_PANEL_MANAGER = ms;
			mpm.marketSharePanel = ms.gameObject;
			ms.HEADER_TEXT = TO("HEADER_TEXT", ms.transform);
			PieChartPanelManager pie = A<PieChartPanelManager>("PieChartPanelManager", ui);
			pie.marketSharePieParent = O("Pies", ms.transform);
			foreach (string n in new[] { "PieMe", "Pie1", "Pie2", "Pie3" }) A<Image>(n, pie.marketSharePieParent.transform);
			pie.pieLegendParent = O("Legend", ms.transform);
			GameObject legend = O("PieLegend", null);
			A<Image>("LegendImg", legend.transform);
			T("LegendText", legend.transform);
			pie.pieLegendPrefab = P(legend);
			GameObject label = O("PieLabel", null);
			T("Percent", label.transform);
			pie.PIE_TEXT_PREFAB = P(label);

			// Store info: labour, demand and supply per store; a padlock per store not yet open.
			StorePanelManager st = A<StorePanelManager>("StorePage", dp.transform, false);
			st.gameObject.AddComponent<DetailPanelObj>().stage1 = true;
			tb.STORE_PANEL_MANAGER = st;
			st.GRIDPARENT = R("Grid", st.transform);
			st.GRID_ELEMENT_PREFAB = P(A<Text>("StoreCell", null).gameObject);
			st.padlocks = new[] { O("Padlock2", st.transform), O("Padlock3", st.transform), O("Padlock4", st.transform) };

			dp.detailPanelPage = new[] { ms.gameObject, st.gameObject };
			ChangeDetailCatButtonController fwd = B<ChangeDetailCatButtonController>("FwdBtn", dp.transform), back = B<ChangeDetailCatButtonController>("BackBtn", dp.transform);
			fwd.fwd = 1;
			back.fwd = -1;
			dp.fwdChangeCategoryBtn = fwd.gameObject;
			dp.backChangeCategoryBtn = back.gameObject;
			B<BackButtonController>("CloseDetailsButton", box.transform);
		}

		static ObjectivePanelItem Goal<C>(string n, Transform p) where C : ButtonController
		{
			ObjectivePanelItem it = B<C>(n, p).gameObject.AddComponent<ObjectivePanelItem>();
			it.OBJECTIVETEXT = T("OBJECTIVETEXT", it.transform);
			it.GREYOUT_IMG = A<Image>("GREYOUT_IMG", it.transform);
			it.FILL_IMG = A<Image>("FILL_IMG", it.transform);
			it.LOCK_IMG = A<Image>("LOCK_IMG", it.transform);
			return it;
		}

		static void Objectives()
		{
			// The main objective on screen; it opens the sub-goals, each opens its details.
			ObjectivePanelManager op = A<ObjectivePanelManager>("ObjectivePanel", ui);
			op.gameObject.AddComponent<Animator>();
			tb.OBJECTIVE_PANEL_MANAGER = op;
			mpm.objectivePanel = op.gameObject;
			op.MAIN_OBJECTIVE = Goal<ObjectiveMainButtonController>("ObjectiveMainButton", op.transform);
			op.OBJ_PANEL_DD = O("OBJ_PANEL_DD", op.transform, false);
			op.MARKETSHAREOBJ_DD = Goal<ObjectItemButtonController>("MarketShareGoal", op.OBJ_PANEL_DD.transform);
			op.PATENTOBJ_DD = Goal<ObjectItemButtonController>("PatentGoal", op.OBJ_PANEL_DD.transform);
			op.SUPPLYMONO_DD = Goal<ObjectItemButtonController>("SupplyMonopolyGoal", op.OBJ_PANEL_DD.transform);
			op.OBJ_EXP_PANEL = O("Objectives", op.transform, false);
			Transform exp = op.OBJ_EXP_PANEL.transform;
			op.OBJ_PANEL_HEADER = T("Header", exp);
			op.OBJ_PANEL_SUB_HEADER = T("SubHeader", exp);
			op.MARKETSHAREOBJ_EXP = Goal<ObjectItemButtonController>("MarketShareObjective", exp);
			op.PATENTOBJ_EXP = Goal<ObjectItemButtonController>("PatentObjective", exp);
			op.SUPPLYMONO_EXP = Goal<ObjectItemButtonController>("SupplyMonopolyObjective", exp);
			Close("CloseObjectivesButton", op.OBJ_EXP_PANEL);
			op.OBJ_EXP_DET_PANEL = O("ObjectiveDetails", op.transform, false);
			Fill(op, op.OBJ_EXP_DET_PANEL.transform);
			Close("CloseObjectiveDetailsButton", op.OBJ_EXP_DET_PANEL);
		}

		static void Achievements()
		{
			// The achievement button opens the list; items open their details; the completed and
			// revealed pop-ups come up during a turn.
			AchievementPanelManager ap = A<AchievementPanelManager>("AchievementPanel", ui);
			mpm.achievementPanel = ap.gameObject;
			Transform t = ap.transform;
			ap.ACHIEVEMENT_PANEL_MAIN = O("ACHIEVEMENT_PANEL_MAIN", t);
			achievementList = ap.ACHIEVEMENT_PANEL_CONTAINER = O("AchievementList", t, false);
			AchievementPanelButtonController open = B<AchievementPanelButtonController>("AchievementPanelBtn", t);
			open.ACHIEVEMENT_ITEMS = achievementList;
			ap.ACHIEVEMENT_PANEL_BTN = mpm.achievementBtn = open.gameObject;
			open.gameObject.AddComponent<Animator>();
			ap.ACHIEVEMENT_ITEM_PARENT = O("Items", achievementList.transform);
			Close("CloseAchieveExpandButton", achievementList);
			ap.ACHIEVEMENT_PANEL_EXP_DETAILS = O("AchievementDetails", achievementList.transform, false);
			Transform det = ap.ACHIEVEMENT_PANEL_EXP_DETAILS.transform;
			ap.ACHIEVEMENT_EXP_DET_LONGDESC = T("LongDesc", det);
			ap.ACHIEVEMENT_EXP_DET_HINT = T("Hint", det);
			ap.ACHIEVEMENT_EXP_DET_REWARD = T("Reward", det);
			Close("CloseAchievementDetailsButton", ap.ACHIEVEMENT_PANEL_EXP_DETAILS);
			ap.ACHIEVEMENT_COMPLETE_PANEL_MAIN = O("AchievementCompleted", t, false);
			Transform c = ap.ACHIEVEMENT_COMPLETE_PANEL_MAIN.transform;
			ap.ACHIEVEMENT_COMPLETE_NAME_TEXT = T("Name", c);
			ap.ACHIEVEMENT_COMPLETE_COUNT_TEXT = T("Count", c);
			ap.ACHIEVEMENT_COMPLETE_FILL = A<Slider>("Fill", c);
			B<AchievementFeedbackCloseButtonController>("AchievementCompletedButton", c).BUTTON_TYPE = AchievementFeedbackCloseButtonController.AchievementFeedbackBtnType.complete;
			ap.ACHIEVEMENT_REVEAL_PANEL_MAIN = O("AchievementRevealed", t, false);
			Transform r = ap.ACHIEVEMENT_REVEAL_PANEL_MAIN.transform;
			ap.ACHIEVEMENT_REVEAL_NAME_TEXT = T("Name", r);
			ap.ACHIEVEMENT_REVEAL_COUNT_TEXT = T("Count", r);
			ap.ACHIEVEMENT_REVEAL_FILL = A<Slider>("Fill", r);
			B<AchievementFeedbackCloseButtonController>("AchievementRevealedButton", r).BUTTON_TYPE = AchievementFeedbackCloseButtonController.AchievementFeedbackBtnType.reveal;
			Off(ap, t, "ACHIEVEMENT_MAIN_OBJECTIVE");
			Fill(ap, spare);

			AchievementItemButtonController item = B<AchievementItemButtonController>("AchievementItem", null);
			AchievementPanelItem it = item.gameObject.AddComponent<AchievementPanelItem>();
			it.NAMETEXT = T("Name", it.transform);
			it.COUNTTEXT = T("Count", it.transform);
			it.FILL_IMAGE = A<Image>("Fill", it.transform);
			it.FILL_IMAGE.fillAmount = 0;
			Off(it, it.transform, "GREYOUT_BACKING", "LOCKIMG", "TROPHYIMG");
			ap.ACHIEVEMENT_ITEM_PREFAB = P(item.gameObject);
		}

		// A box of DialougueManager.DLOG_BOXES: the dialogues whose ids start with prefix, paged
		// with its ok, next and previous buttons.
		static DialougueBox Dlog(string prefix, InfoDlogButtonController.BtnType ok)
		{
			DialougueBox d = A<DialougueBox>("DialogBox" + prefix, ui, false);
			d.DATA_PREFIX = prefix;
			d.MAIN_CONTAINER = d.gameObject;
			d.BOXTEXT = T("Text", d.transform);
			InfoDlogButtonController b = B<InfoDlogButtonController>(prefix + "DlogOkButton", d.transform);
			b.BTNTYPE = ok;
			b.MAIN_DIALOGUE_BOX = d;
			b = B<InfoDlogButtonController>(prefix + "DlogNextButton", d.transform, false);
			b.BTNTYPE = InfoDlogButtonController.BtnType.next;
			b.MAIN_DIALOGUE_BOX = d;
			d.NEXTBTN = b.GetComponent<UIButtonHandler>();
			b = B<InfoDlogButtonController>(prefix + "DlogPrevButton", d.transform, false);
			b.BTNTYPE = InfoDlogButtonController.BtnType.prev;
			b.MAIN_DIALOGUE_BOX = d;
			d.PREVBTN = b.GetComponent<UIButtonHandler>();
			return d;
		}

		static void Dialogues(DialougueManager dm, TutorialManager tm, TutorialManager2 tm2)
		{
			// The main box (info, hint and tutorial texts), with the small and board boxes of the
			// opening inside it; the close-all button ends the opening boxes.
			dm.dialogueBackground = O("DialogueBackground", ui, false);
			dm.mainDialogue = O("MainDialogue", ui, false);
			Transform m = dm.mainDialogue.transform;
			dm.dialogueBox = O("DialogueBox", m, false);
			dm.textPanel = O("textPanel", dm.dialogueBox.transform);
			dm.textPanelShadow = O("textPanelShadow", dm.dialogueBox.transform);
			dm.dialougueText = TO("DialogueText", dm.dialogueBox.transform);
			dm.dialogueOkBox = O("DialogueOkBox", m, false);
			B<DialougueButtonController>("DialougueOkButton", dm.dialogueOkBox.transform).btnType = DialougueButtonController.DialougueBtnType.OK;
			dm.DIALOUGUE_PREV_NEXT_BOX = O("DialoguePrevNextBox", m, false);
			DialougueButtonController b = B<DialougueButtonController>("DialouguePrevButton", dm.DIALOUGUE_PREV_NEXT_BOX.transform);
			b.btnType = DialougueButtonController.DialougueBtnType.Previous;
			dm.DIALOUGUE_PREV_BTN_OBJ = b.GetComponent<UIButtonHandler>();
			b = B<DialougueButtonController>("DialougueNextButton", dm.DIALOUGUE_PREV_NEXT_BOX.transform);
			b.btnType = DialougueButtonController.DialougueBtnType.Next;
			dm.DIALOUGUE_NXT_BTN_OBJ = b.GetComponent<UIButtonHandler>();
			dm.SMALL_DIALOUGUE_BOX = O("SmallDialogueBox", m, false);
			Transform s = dm.SMALL_DIALOUGUE_BOX.transform;
			dm.smallDialogueTextPanel = O("smallDialogueTextPanel", s);
			dm.smallDialogueTextPanelShadow = O("smallDialogueTextPanelShadow", s);
			dm.SMALL_DIALOUGUE_TEXT = T("SmallDialogueText", s);
			dm.smallDialougueText = dm.SMALL_DIALOUGUE_TEXT.gameObject;
			dm.BOARD_BOX = O("BoardBox", m, false);
			BoardBoxObj board = dm.BOARD_BOX.AddComponent<BoardBoxObj>();
			tb.BOARD_BOX_OBJ = board;
			board.BOARD_BOX_CONTAINER = dm.BOARD_BOX;
			board.BOARD_HEADER_TEXT = T("BoardHeader", dm.BOARD_BOX.transform);
			dm.BOARD_TEXT = T("BoardText", dm.BOARD_BOX.transform);
			dm.CLOSE_EVERYTHING_BUTTON = B<CloseAllDialougueButtonController>("CloseAllDialougueButton", m, false).gameObject;

			// Lessons (L, Y): text, header and the ok/next button; the lesson asset holds the
			// pictures, one child per dialogue id, M0002 takes a copy of the market share page.
			dm.LESSON_MAIN_OBJ = O("LessonBox", ui, false);
			Transform l = dm.LESSON_MAIN_OBJ.transform;
			dm.lessonBox = O("lessonBox", l);
			dm.LESSON_BOX_HEADER_TITLE_TEXT_OBJ = TO("LessonHeader", l);
			dm.lessonText = TO("LessonText", l);
			dm.lessonBtnText = TO("LessonButtonText", B<LessonButtonController>("LessonButton", l).transform);
			dm.lessonAsset = Anim("LessonAsset", ui);
			O("M0001", dm.lessonAsset.transform, false);
			O("Chart", O("M0002", dm.lessonAsset.transform, false).transform);

			dm.DLOG_BOXES = new[] { Dlog("I", InfoDlogButtonController.BtnType.ok), Dlog("D", InfoDlogButtonController.BtnType.durEffect), Dlog("C", InfoDlogButtonController.BtnType.custom) };

			// The cafe-name box (N): prompt, then the reply with the name.
			InputTextFieldPanelManager inp = A<InputTextFieldPanelManager>("InputPanel", ui, false);
			tb.INPUT_TEXTFIELD_PANEL_MANAGER = inp;
			inp.MAIN_OBJ = inp.gameObject;
			inp.INPUT_INS_TEXT_OBJ = TO("Prompt", inp.transform);
			inp.INPUT_TXT_TEXT_OBJ = A<InputField>("CafeNameInput", inp.transform).gameObject;
			B<InputPanelButtonController>("InputPanelButton", inp.transform);

			// The tutorial's hand, one mask per step and the hand's anchor per step ("<mask>Anc",
			// pointing from its first child).
			tm.DUDEBOX = R("DUDEBOX", ui);
			tm.ARROW = R("TutorialHand", ui);
			tm.ARROW.gameObject.AddComponent<Animator>();
			tm.ARROW.gameObject.AddComponent<Image>();
			tm.ARROW.gameObject.SetActive(false);
			tm.MASKPARENT = O("Masks", ui).transform;
			tm.ARROW_ANCHOR_PARENT = O("HandAnchors", ui).transform;
			string[] masks = { "MaskAction", "MaskInfo", "MaskInfoArrow", "MaskAchieve", "MaskAchieveClose", "MaskHire" };
			float[] x = { 700, 800, -600, 800, 600, -300 }, y = { -450, 300, -100, 450, 300, -200 };
			for (int i = 0; i < masks.Length; i++)
			{
				O(masks[i], tm.MASKPARENT, false);
				R("Point", O(masks[i] + "Anc", tm.ARROW_ANCHOR_PARENT).transform, x[i], y[i]);
			}
			tm.DUDEBOX_ANC_LEFT = R("DUDEBOX_ANC_LEFT", ui, -600, 0);
			tm.DUDEBOX_ANC_MID = R("DUDEBOX_ANC_MID", ui);
			tm.DUDEBOX_ANC_BTM = R("DUDEBOX_ANC_BTM", ui, 0, -300);
		}

		static void Reports()
		{
			// End of quarter: the report of this and last quarter's figures.
			QuarterlyReportPanelManager q = A<QuarterlyReportPanelManager>("QuarterlyReportPanel", ui, false);
			Fill(q, q.transform, false, true);
			B<CloseQuarterPanelButtonController>("CloseQuarterPanelButton", q.transform);

			// End of year: the money chart (its dots show their quarter), the yearly summary it
			// opens, and the button that closes both and goes on.
			HistoricalPanelManager h = A<HistoricalPanelManager>("HistoricalPanel", ui, false);
			tb.HISTORICAL_PANEL_MANAGER = h;
			h.MAIN_OBJ = h.gameObject;
			h._titleHeader = T("Title", h.transform);
			h.LINEPARENT = R("Chart", h.transform);
			h.LINEPARENT.sizeDelta = new Vector2(800, 300);
			h.GRIDTRANSFORM = R("Grid", h.transform);
			HistDataDotButtonController dot = B<HistDataDotButtonController>("HistDataDot", null);
			dot.gameObject.AddComponent<HistDataDotObj>();
			h.POINT_IMG_PREFAB = P(dot.gameObject);
			h.LINE_IMG_PREFAB = P(A<Image>("Line", null).gameObject);
			h.DATA_INFO_BUBBLE_PREFAB = O("DataInfoBubble", h.transform, false);
			T("Text", h.DATA_INFO_BUBBLE_PREFAB.transform);
			EasyPanelButtonController next = B<EasyPanelButtonController>("YearSummaryButton", h.transform);
			B<CloseYearSummaryButtonController>("CloseYearSummaryButton", h.transform);
			YearlySummaryPanelManager ys = A<YearlySummaryPanelManager>("YearlySummaryPanel", ui, false);
			tb.YEARLY_SUMMARY_PANEL_MANAGER = ys;
			next.PANEL = ys.MAIN_YEARLY_SUMMARY_OBJ = ys.gameObject;
			Fill(ys, ys.transform, true, true);

			ProfitStatePanelManager ps = A<ProfitStatePanelManager>("ProfitStatePanel", ui, false);
			tb.PROFIT_STATE_PANEL_MANAGER = ps;
			ps.PARENT_MAIN_OBJ = ps.gameObject;
			Off(ps, ps.transform, "ARROW_DOWN_OBJ", "ARROW_UP_OBJ");
			Fill(ps, ps.transform, true, true);
			B<CloseProfitStateButtonController>("CloseProfitStateButton", ps.transform);

			// The next-turn banner and the revenue bars.
			mpm.TURN_FB_MAIN_OBJ = O("NextTurn", ui, false);
			mpm.TURN_FB_YEAR_TEXT = T("Year", mpm.TURN_FB_MAIN_OBJ.transform);
			mpm.TURN_FB_QUARTER_TEXT = T("Quarter", mpm.TURN_FB_MAIN_OBJ.transform);
			RevenueFeedback rf = tb.REVENUE_FEEDBACK;
			rf.MAIN_REVENUE_CONTAINER_OBJ = O("RevenueBars", ui, false);
			rf.BAR_PARENT_PROFIT = O("Profit", rf.MAIN_REVENUE_CONTAINER_OBJ.transform);
			rf.BAR_PARENT_LOSS = O("Loss", rf.MAIN_REVENUE_CONTAINER_OBJ.transform);
			for (int i = 1; i <= 4; i++)
			{
				A<Slider>("Q" + i, rf.BAR_PARENT_PROFIT.transform);
				A<Slider>("Q" + i, rf.BAR_PARENT_LOSS.transform);
			}

			// These two set their references (and the summary its first-enable flag) while hidden.
			Make.Obj("ForceAwake").AddComponent<ForceAwake>().objs = new[] { q.gameObject, ys.gameObject };
		}

		static GameObject Pip(string n)
		{
			GameObject g = Anim(n, null);
			A<Image>("Fill", g.transform);
			return P(g);
		}

		static void Notices()
		{
			// New card (research complete first for research cards) and disabled card notices,
			// each showing a copy of the card; the research counter.
			NewCardAckPanelManager nc = A<NewCardAckPanelManager>("NewCardAckPanel", ui, false);
			nc.gameObject.AddComponent<Animator>();
			tb.NEWCARD_ACK_PANEL_MANAGER = nc;
			nc.NEW_CARD_ACK_MAIN_CONTAINER = nc.gameObject;
			nc.RESEARCH_COMPLETE_PANEL = O("ResearchComplete", nc.transform, false);
			nc.BIG_CARD_INFO_IMG = A<Image>("BigCard", nc.RESEARCH_COMPLETE_PANEL.transform);
			nc.NEW_CARD_ACK_PANEL = O("NewCard", nc.transform, false);
			Transform t = nc.NEW_CARD_ACK_PANEL.transform;
			nc.NEW_CARD_CARD_NAME_TEXT = T("CardName", t);
			nc.NEW_CARD_ACK_TEXT = T("Message", t);
			nc.NEW_CARD_ANCHOR_POS_OBJ = O("CardAnchor", t);
			B<NewCardAckPanelCloseButtonController>("NewCardAckPanelCloseButton", t).panelToClose = nc.gameObject;

			DisableAckPanelManager dc = A<DisableAckPanelManager>("DisableCardAckPanel", ui, false);
			tb.DISABLE_ACK_PANEL_MANAGER = dc;
			dc.DISABLE_CARD_ACK_MAIN_OBJ = dc.gameObject;
			dc.DISABLE_CARD_CARD_NAME_TEXT = T("CardName", dc.transform);
			dc.DISABLE_CARD_ACK_TEXT = T("Message", dc.transform);
			dc.DISABLE_CARD_ANCHOR_POS_OBJ = O("CardAnchor", dc.transform);
			B<DisableCardAckPanelCloseButtonController>("DisableCardAckPanelCloseButton", dc.transform).panelToClose = dc.gameObject;

			ResearchCounterHandler rc = A<ResearchCounterHandler>("ResearchCounter", ui, false);
			tb.RESEARCH_COUNTER_HANDLER = rc;
			mpm.researchCounter = rc.gameObject;
			rc.RESEARCH_ELEMENT_PARENT = O("Turns", rc.transform);
			rc.RESEARCH_START_PREFAB = Pip("ResearchStart");
			rc.RESEARCH_ELEMENT_PREFAB = Pip("ResearchTurn");
			rc.RESEARCH_END_PREFAB = Pip("ResearchEnd");
			rc.researchParticleSystem = O("ResearchParticles", ui, false);

			// Win and lose panels of both stages.
			WinLoseGameManager wl = A<WinLoseGameManager>("WinLoseGameManager", ui);
			Transform w = wl.transform;
			wl.WIN_GAME_PANEL = O("WinGamePanel", w, false);
			B<WinGameContinueButtonController>("WinGameContinueButton", wl.WIN_GAME_PANEL.transform).winGamePanel = wl.WIN_GAME_PANEL;
			mpm.loseGamePanel = wl.LOSE_GAME_PANEL = O("LoseGamePanel", w, false);
			B<GameOverQuitButtonController>("GameOverQuitButton", wl.LOSE_GAME_PANEL.transform);
			B<GameOverTryAgainButtonController>("GameOverTryAgainButton", wl.LOSE_GAME_PANEL.transform);
			wl.WIN_GAME_PANEL_STAGE2 = O("WinGamePanel2", w, false);
			B<WinGameContinueButtonController>("WinGameContinueButton2", wl.WIN_GAME_PANEL_STAGE2.transform).winGamePanel = wl.WIN_GAME_PANEL_STAGE2;
			wl.LOSE_GAME_PANEL_STAGE2 = O("LoseGamePanel2", w, false);
			Transform l = wl.LOSE_GAME_PANEL_STAGE2.transform;
			Off(wl, l, "LOSE_GAME_PANEL_STAGE2_PART1", "LOSE_GAME_PANEL_STAGE2_PART2");
			wl.LOSE_GAME_PANEL_RETRY_BTN = B<GameOverTryAgainButtonController>("GameOverTryAgainButton2", l, false).gameObject;
			wl.LOSE_GAME_PANEL_QUIT_BTN = B<GameOverQuitButtonController>("GameOverQuitButton2", l, false).gameObject;
		}

		static GameObject SalesRow(string n)
		{
			SalesFeedbackObj s = A<SalesFeedbackObj>(n, null);
			s.CATEGORY = T("Category", s.transform);
			s.FIGURE = T("Figure", s.transform);
			s.gameObject.AddComponent<Animator>();
			s.gameObject.AddComponent<CanvasGroup>();
			s.gameObject.AddComponent<SalesRowClipEnd>();
			return P(s.gameObject);
		}

		// The row's clip is art, missing here; its end, an event calling SalesFeedbackObj.destroyPrefab,
		// comes as long after the row as the feedback waits after its last row.
		sealed class SalesRowClipEnd : MonoBehaviour
		{
			void Start() { Invoke("End", 2f); }
			void End() { GetComponent<SalesFeedbackObj>().destroyPrefab(); }
		}

		static RectTransform Rows(string n, Transform p)
		{
			RectTransform r = R(n, p);
			r.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(400, 60);
			return r;
		}

		static void Sales(SalesFeedbackManager sf1, SalesFeedbackManager2 sf2, SalesFeedbackElementManager sfe)
		{
			// The costs rows that drop in after the customers' coins: they come in from START_POINT
			// to END_POINT and stack there.
			Transform s = O("SalesFeedback", ui).transform;
			sf1.SALES_FEEDBACK_ELEMENT_PREFAB = sfe.SALES_FEEDBACK_ELEMENT_PREFAB = sf2.SALES_FEEDBACK_ELEMENT_PREFAB = SalesRow("SalesRow");
			sf2.SALES_FEEDBACK_ELEMENT_PREFAB_GREEN = SalesRow("RevenueRow");
			sf2.SALES_FEEDBACK_ANCHOR = Rows("Rows", s);
			sf2.START_POINT = R("START_POINT", s, 0, 300);
			sf2.END_POINT = R("END_POINT", s);
			sf1.SALES_FEEDBACK_ANCHOR = Rows("Rows1", spare);
			sfe.SALES_FEEDBACK_ANCHOR = Rows("Rows2", spare);
		}

		static void Settings()
		{
			// The settings panel: one checkbox row per Constants.SettingsList entry, defaults, music
			// volume, screenshot, web page, and the dev and debug panels behind the cheats.
			SettingsManager sm = A<SettingsManager>("SettingsManager", ui);
			GameObject panel = O("SettingsPanel", ui, false);
			Transform p = panel.transform;
			SettingsButtonController open = B<SettingsButtonController>("SettingsButton", ui);
			open.settingsPanel = panel;
			mpm.settingsBtn = open.gameObject;
			mpm.settingsBtn.AddComponent<Animator>();
			sm.optionsGroup = O("Options", p);
			string[] rows = { "BatterySaving", "Sepia", "Raycasting", "Canvas", "Cheats", "BuildingShadows", "CivilianShadows", "GlobalWarming", "UltraBatterySaving", "DrawCivilians", "TutorialMode" };
			for (int i = 0; i < rows.Length; i++)
			{
				SettingsCheckboxButtonController c = B<SettingsCheckboxButtonController>(rows[i] + "Checkbox", sm.optionsGroup.transform);
				c.settingsManager = sm;
				c.settingData = c.gameObject.AddComponent<SettingData>();
				c.settingData.settingIndex = i;
				// The tick reads as a word under its checkbox.
				c.settingData.tick = O("Tick", c.transform, false);
				c.settingData.tick.AddComponent<Text>().text = "ticked";
			}
			B<DefaultSettingsButtonControllerSe>("DefaultSettingsButton", p).settingsManager = sm;
			sm.musicScrollBar = A<Scrollbar>("MusicScrollbar", p);
			sm.musicScrollBar.value = 1;
			sm.musicScrollBar.onValueChanged.AddListener(v => sm.changeMusicVol());
			sm.canvas = ui.gameObject;
			sm.blackTransBgs = new GameObject[0];
			B<ScreenShotButtonController>("ScreenShotButton", p);
			B<OpenUrlButtonController>("OpenUrlButton", p).URL = "https://game.learning-portal.example";

			DevPanel dev = A<DevPanel>("DevPanel", ui, false);
			Fill(dev, dev.transform, false, true);
			B<EasyPanelButtonController>("DevPanelButton", p).PANEL = dev.gameObject;
			FreeGoldButtonController gold = B<FreeGoldButtonController>("FreeGoldButton", dev.transform);
			gold.MetricsPanel = dev.gameObject;
			gold.achievementPanel = achievementList;
			DevPanel2 dev2 = A<DevPanel2>("DevPanel2", ui, false);
			dev2.GRID_PARENT = O("Grid", dev2.transform);
			dev2.GRID_ELEMENT = P(A<Text>("DevCell", null).gameObject);
			B<EasyPanelButtonController>("DevPanel2Button", p).PANEL = dev2.gameObject;
			DebugPanel debug = A<DebugPanel>("DebugPanel", ui);
			debug.debugPanel = O("DebugMessage", debug.transform, false);
			debug.debugPanel.AddComponent<CanvasGroup>();
			debug.debugText = T("Text", debug.debugPanel.transform);
			B<EasyPanelButtonController>("DebugPanelButton", p).PANEL = debug.debugPanel;
			settings = sm;

			// Its source plays the music on awake; the sounds play over it.
			GameObject audio = Make.Obj("AudioPlayer");
			audio.AddComponent<AudioSource>().clip = new AudioClip { name = "Music" };
			AudioPlayer player = audio.AddComponent<AudioPlayer>();
			player.audioClips = new AudioClip[12];
			for (int i = 0; i < 12; i++) player.audioClips[i] = new AudioClip();
		}

		static SettingsManager settings;

		static void Stage2(TutorialManager2 tm2)
		{
			// Consumer happiness (stage 2), hidden in stage 1 by MainPanelManager.
			mpm.happinessPanel = Anim("HappinessPanel", ui);
			Transform h = mpm.happinessPanel.transform;
			tm2.HAPPINESS_RATING_ANCHOR = R("HAPPINESS_RATING_ANCHOR", h);
			tm2.HAPPINESS_RATING_ANCHOR_ABOVE_DIALOGUE = R("HAPPINESS_RATING_ANCHOR_ABOVE_DIALOGUE", h);
			mpm.happinessRatingPanel = O("HappinessRating", tm2.HAPPINESS_RATING_ANCHOR, false);
			tm2.HAPPINESS_RATING_PANEL = mpm.happinessRatingPanel.transform;
			Transform r = tm2.HAPPINESS_RATING_PANEL;
			mpm.happinessBarBackground = A<Slider>("BarBack", r);
			mpm.happinessBarForeground = A<Slider>("Bar", r);
			mpm.happinessBarImage = A<Image>("BarFill", r);
			mpm.happinessText = T("Happiness", r);
			mpm.currentFace = A<Image>("Face", r);
			mpm.flashEffect = mpm.currentFace.gameObject.AddComponent<FlashingEffect>();
			mpm.happinessFaces = new Sprite[5];
			// The faces span happiness 50 (regulation) to 100: face index = (happiness - 50) * 5 / 50.
			mpm.happinessRange = 50;
			mpm.animationSpeed = mpm.animationDuration = 1;
			mpm.flashingDelay = 0.5f;
			tm2.CONSHAPPY_HANDOBJ = Anim("ConsumerHappinessHand", h, false);

			// The survey (the details button opens it in stage 2) and the charts it draws.
			SurveyPanelManager sv = A<SurveyPanelManager>("SurveyPanel", ui, false);
			tb.SURVEY_PANEL_MANAGER = sv;
			sv.MAIN_CONTAINER = sv.gameObject;
			Fill(sv, sv.transform);
			B<SurveyTypeArrowButtonController>("SurveyTypePrevButton", sv.transform).goPrev = true;
			B<SurveyTypeArrowButtonController>("SurveyTypeNextButton", sv.transform);
			B<SurveyDistButtonController>("SurveyDistPrevButton", sv.transform).isPrev = true;
			B<SurveyDistButtonController>("SurveyDistNextButton", sv.transform);
			B<CloseSurveyButtonController>("CloseSurveyButton", sv.transform).SURVEYPANEL = sv.gameObject;
			B<InfoPanel2NextButtonController>("InfoPanel2NextButton", sv.transform);
			ChartManager ch = A<ChartManager>("ChartManager", ui);
			GameObject pie = O("Pie", null);
			pie.AddComponent<Image>();
			PieObj po = pie.AddComponent<PieObj>();
			po.TEXTANCHORPARENT = R("Anchor", pie.transform);
			po.PIETEXT = T("Percent", po.TEXTANCHORPARENT);
			ch.PIE_PREFAB = P(pie);
			HBarObj hb = A<HBarObj>("HBar", null);
			Fill(hb, hb.transform);
			ch.BAR_PREFAB = P(hb.gameObject);
			VBarObj vb = A<VBarObj>("VBar", null);
			Fill(vb, vb.transform);
			ch.VBAR_PREFAB = ch.VBAR_PREFAB_INVERT = P(vb.gameObject);
			ch.BAR_TEXT = ch.LEGEND_TEXT = P(A<Text>("ChartText", null).gameObject);
			LegendObj lg = A<LegendObj>("ChartLegend", null);
			lg.gameObject.AddComponent<Image>();
			Fill(lg, lg.transform);
			ch.LEGEND_PREFAB = P(lg.gameObject);
			ch.MANUAL_PIE_KEYS = new[] { "Youth", "Adult", "Senior" };
			ch.MANUAL_PIE_COLORS = new[] { Color.red, Color.green, Color.blue };

			// The demographic tables: texts move from the pool to the grid; category and district
			// buttons page through them.
			GameObject demo = O("DemographicPanel", ui, false);
			demo.AddComponent<DemoPanelManager>();
			mpm.demographicPanel = demo;
			Transform pool = O("Textpool", demo.transform).transform;
			for (int i = 0; i < 40; i++) T("Cell", pool);
			O("Grid", demo.transform);
			B<DemoCatButtonController>("DemoCatNextButton", demo.transform).fwd = 1;
			B<DemoCatButtonController>("DemoCatPrevButton", demo.transform).fwd = -1;
			B<DemoNavButtonController>("DemoNavNextButton", demo.transform).goFwd = true;
			B<DemoNavButtonController>("DemoNavPrevButton", demo.transform);
			B<SettingsButtonController>("DemographicButton", h).settingsPanel = demo;
			Close("CloseDemographicButton", demo);
		}
	}
}
