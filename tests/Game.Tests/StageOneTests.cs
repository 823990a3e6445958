/*
 * Drives stage 1 through the Play helper, playing a fresh game per test the way a player would.
 * Each test starts with Play.IntoGame or Play.Opening, which reset the game's statics and
 * saved-state folder. It then types lines in order: waits advance game time so panels appear,
 * clicks and types act on named objects, and show dumps the screen as text. Assertions check that
 * text and the engine singletons' fields. Most tests end by requiring Play.Exceptions to be empty,
 * meaning no script logged an exception since the fresh start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Playing stage 1: the opening, the cafe's name, the tutorial, a card, the quarter and the year, as a guest
	// plays them from the start.
	public class StageOneTests
	{
		/// <summary>
		/// The getter re-reads the singleton on every access, so after a fresh start it reaches the
		/// current run's SimVar rather than one held from an earlier test.
		/// </summary>
		static SimVar Sim { get { return SimManager.selfRef.var; } }

		// Into the game as a guest, the boards closed, the cafe left unnamed, up to the tutorial's first step.
		static void UpToTheTutorial()
		{
			Play.IntoGame();
			// The first InputPanelButton confirms the still-empty name box and the second
			// dismisses the reply. The boards close in the same order as Play.Opening's stage-1
			// sequence, which stops before the Action button.
			Play.Lines("wait 2", "click CloseAllDialougueButton", "wait 1", "click InputPanelButton", "wait 2", "click InputPanelButton",
				"wait 4", "click CloseAllDialougueButton", "wait 3", "click CloseAllDialougueButton");
		}

		[Fact]
		public void OpeningBoardsCloseIntoTheCafeNameBox()
		{
			Play.IntoGame();
			// Two seconds after the start button the welcome board is on screen; closing it must
			// replace it with the name box, whose input dump shows an empty string.
			string opening = Play.Lines("wait 2", "show");
			Assert.Contains("Welcome! You have just opened a small cafe in a busy town.", opening);
			Assert.Contains("[CloseAllDialougueButton]", opening);
			string name = Play.Lines("click CloseAllDialougueButton", "wait 1", "show");
			Assert.DoesNotContain("Welcome! You have", name);
			Assert.Contains("What will you call your cafe? Type a name and press OK.", name);
			Assert.Contains("CafeNameInput: \"\"", name);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void TheTypedNameShowsOnTheReplyAndTheCafeThenTheObjectives()
		{
			Play.IntoGame();
			// The name is typed before the confirm click; the wait of 2 lets the reply panel
			// appear before the dump is taken.
			string reply = Play.Lines("wait 2", "click CloseAllDialougueButton", "wait 1", "type CafeNameInput Bean There", "click InputPanelButton", "wait 2", "show");
			Assert.Contains("Welcome to Bean There! Let's start brewing.", reply);
			// The screen dump puts a label's text on the line after its bracketed name, so this
			// checks that the cafe label now carries the typed name.
			Assert.Contains("[Cafe]\nBean There", reply);
			Assert.Equal("Bean There", Sim._cafeName);
			// The second InputPanelButton closes the reply, and the panel itself must be gone once
			// the rivals board shows.
			string rivals = Play.Lines("click InputPanelButton", "wait 4", "show");
			Assert.DoesNotContain("[InputPanelButton]", rivals);
			Assert.Contains("Three rival cafes already sell coffee here.", rivals);
			string goals = Play.Lines("click CloseAllDialougueButton", "wait 3", "show");
			Assert.Contains("OBJECTIVES", goals);
			Assert.Contains("These are your goals.", goals);
			Assert.Contains("Bean Barn", goals);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void TutorialStepsAdvanceOnTheirButtons()
		{
			UpToTheTutorial();
			// Each tutorial step is checked only after the button it asks for is used, so the
			// steps must run in this order; a skipped click leaves the tutorial waiting on the
			// earlier step.
			Assert.Contains("Tap the Action button to see the cards you can play.", Play.Lines("wait 2", "show"));
			Assert.Contains("Tap the Info button", Play.Lines("click ActionBtn", "click CloseActionPanelButton", "wait 1", "show"));
			Assert.Contains("Use the arrows to page through the details.", Play.Lines("click SummaryBtn", "wait 1", "show"));
			Assert.Contains("Tap the trophy to see your achievements.", Play.Lines("click FwdBtn", "click CloseDetailsButton", "wait 1", "show"));
			Assert.Contains("Close the achievements when you are done.", Play.Lines("click AchievementPanelBtn", "wait 1", "show"));
			Assert.Contains("You are ready. Pick a card and play the quarter!", Play.Lines("click CloseAchieveExpandButton", "wait 2", "show"));
			// Three more seconds let the last step close itself. The main buttons and the year-1
			// cash of 15,000 must then show, with the tutorial flag cleared.
			string after = Play.Lines("wait 3", "show");
			Assert.DoesNotContain("You are ready", after);
			Assert.False(TutorialManager.selfRef.isInTutorial);
			foreach (string s in new[] { "[ActionBtn]", "[SummaryBtn]", "[AchievementPanelBtn]", "Yr\n1\n15,000" })
				Assert.Contains(s, after);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void TheTrophyClosingItsOwnListIsTheCloseStepAndOpeningItAgainLeavesTheLastStep()
		{
			UpToTheTutorial();
			// Replays the tutorial up to opening the achievement list; the trophy button is then
			// pressed instead of the list's own close button.
			Play.Lines("wait 2", "click ActionBtn", "click CloseActionPanelButton", "wait 1", "click SummaryBtn", "wait 1", "click FwdBtn",
				"click CloseDetailsButton", "wait 1", "click AchievementPanelBtn", "wait 1");
			// Pressing the trophy while its list is open closes it, and this counts as the close
			// step.
			Assert.Contains("You are ready. Pick a card", Play.Lines("click AchievementPanelBtn", "wait 1", "show"));
			// Pressing the trophy again keeps the last step on screen rather than moving back, and
			// the tutorial stays on.
			Assert.Contains("You are ready. Pick a card", Play.Lines("click AchievementPanelBtn", "wait 1", "show"));
			Assert.True(TutorialManager.selfRef.isInTutorial);
		}

		[Fact]
		public void ChoosingACardShowsItsInfoAndUnselects()
		{
			Play.Opening();
			// Selecting Hire shows its info, cost 1000 and the confirm button. It also puts the
			// card on the stack, and both the selected name and the button id are checked on the
			// manager.
			string hire = Play.Lines("click ActionBtn", "click Hire Card", "show");
			Assert.Contains("Hire\nLabour +1 per store. Supply rises.", hire);
			Assert.Contains("Hire one more barista for each store.\n1000\n[ConfirmActionButton]", hire);
			Assert.Contains("[CardStackButton]\n  Hire", hire);
			Assert.Equal("Hire", ActionsManager.selfRef.getSelectedCardName());
			Assert.Equal("CARDBTN0001", ActionsManager.selfRef.getSelectedCardList()[0].GetComponent<CardButtonController>().buttonId);
			// Clicking the stack returns the selected card, so the stack leaves the screen and the
			// selected list is empty.
			Assert.DoesNotContain("[CardStackButton]", Play.Lines("click CardStackButton", "show"));
			Assert.Empty(ActionsManager.selfRef.getSelectedCardList());

			// Viewing a card selects nothing; a second card is refused for want of action points.
			Assert.Contains("Fund research into better coffee.\n3000", Play.Lines("click Research Card/CardInfoButton", "show"));
			Assert.Empty(ActionsManager.selfRef.getSelectedCardList());
			Play.Lines("click CloseActionInfoDetailButton", "click ActionBtn", "click Hire Card");
			string twice = Play.Lines("click Flyers Card", "show");
			Assert.Contains("You have used up your action points!", twice);
			Assert.DoesNotContain("You have used up", Play.Lines("click CloseAckUnuseableButton", "show"));
			Assert.DoesNotContain("[ConfirmActionButton]", Play.Lines("click CloseActionInfoDetailButton", "show"));
			Assert.Empty(ActionsManager.selfRef.getSelectedCardList());
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void PlayingAQuarterComputesSellsReportsAndSaves()
		{
			// The data sheet's quarter 1 doing nothing: 5000 cups of 6000 wanted, at 3, less wages and rent.
			Play.Opening();
			// Confirming the action starts the quarter; three seconds in, the coins' hint is up.
			Assert.Contains("Tap the coins to collect your sales.", Play.Lines("click ActionBtn", "click Do Nothing Card", "click ConfirmActionButton", "wait 3", "show"));
			// The costs' rows drop in one by one, and each goes once its clip ends.
			Assert.Contains("Wages\n-10000\nStore Costs\n-3000", Play.Lines("wait 9", "show"));
			// Traced: 5000 sold at 3 gives 15000, wages 10000 plus rent 3000 give 13000, and the
			// profit of 2000 takes the cash from 15000 to 17000. No coins remain once the report
			// is up.
			string report = Play.Lines("wait 8", "show");
			Assert.DoesNotContain("Wages", report);
			foreach (string s in new[] { "1st Quarter, Year 1", "Quantity demanded curr\n  6000", "Quantity supplied curr\n  5000",
				"Total revenue curr\n  15000", "Variable cost curr\n  13000", "Action cost curr\n  0", "Total cost curr\n  13000",
				"Profit curr\n  2000", "\n17,000\n" })
				Assert.Contains(s, report);
			Assert.Equal(5000, Sim._toSell);
			Assert.Equal(15000, Sim._revenue);
			Assert.Equal(2000, Sim._profit);
			Assert.Equal(17000, Sim._money);
			Assert.Equal(0, CoinManager.selfRef.getCoinCount());

			// Closing the report brings up the turn banner with quarter 2 before the next
			// quarter's pop-ups.
			Play.Lines("click CloseQuarterPanelButton", "wait 1");
			Assert.True(MainPanelManager.selfRef.TURN_FB_MAIN_OBJ.activeSelf);
			Assert.Equal("2", MainPanelManager.selfRef.TURN_FB_QUARTER_TEXT.text);
			Play.Lines("wait 5");
			// The simulation still counts as running until the pop-ups are closed. Only then is
			// turn 2 set and the cash and turn saved to prefs, the cash as a string and the turn
			// as an int.
			Assert.True(Sim._isSimulating);
			Play.PopUps();
			Assert.False(Sim._isSimulating);
			Assert.Equal(2, Sim._turnNum);
			Assert.Equal("17000", PlayerPrefs.GetString(PrefConst._moneyPref));
			Assert.Equal(2, PlayerPrefs.GetInt(PrefConst._turnNumPref));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void YearEndShowsTheChartTheSummaryAndTheLessonThenTheNextYear()
		{
			Play.Opening();
			// Three quarters are played through fully. The fourth goes through Report only, so the
			// year end behind its report is left for this test to open.
			Play.Quarters("Do Nothing", "Do Nothing", "Do Nothing");
			Play.Report("Do Nothing");
			string chart = Play.Lines("click CloseQuarterPanelButton", "wait 6", "show");
			Assert.Contains("Bean There\nYear 1", chart);
			// One dot per quarter of the year.
			Assert.Equal(4, chart.Split('\n').Count(l => l == "[HistDataDot(Clone)]"));
			Assert.Contains("Year 1\nQ1\n17000", Play.Lines("click HistDataDot(Clone)", "show"));
			string summary = Play.Lines("click YearSummaryButton", "show");
			// Traced: four quarters of 2000 give a total profit of 8000, and 15000 plus 8000 gives
			// net funds of 23000.
			foreach (string s in new[] { "For the year ending 31 December, Year 1", "Previous yr cash\n  15000", "Q1profit\n  2000",
				"Q4profit\n  2000", "Total profit\n  8000", "Net funds\n  23000" })
				Assert.Contains(s, summary);
			string lesson = Play.Lines("click CloseYearSummaryButton", "wait 2", "show");
			Assert.Contains("Supernormal Profit", lesson);
			Assert.Contains("[LessonButton]", lesson);
			// One entry per finished year, holding that year's total profit.
			Assert.Equal(new[] { 8000 }, Sim._yearlyProfit);

			Play.Lines("click LessonButton", "wait 5");
			Play.PopUps();
			string year2 = Play.Lines("show");
			Assert.DoesNotContain("[LessonButton]", year2);
			Assert.Contains("Yr\n2\n23,000", year2);
			// Turn 5 is the first quarter of year 2, after the four quarters of year 1.
			Assert.Equal(5, Sim._turnNum);
			Assert.Equal(1, SimManager.selfRef.yearQuarter);
			Assert.Equal(2, SimManager.selfRef.fullYear);
			Assert.False(Sim._isSimulating);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void ResearchCompletesIntoNewCardsAndAOneUseCardIsDisabled()
		{
			Play.Opening();
			Play.Quarters("Research");
			// Research played once is still in effect a quarter later, so playing it again is
			// refused.
			Assert.Contains("Only 1 of this card can be in effect at a time!", Play.Lines("click ActionBtn", "click Research Card", "show"));
			Play.Lines("click CloseAckUnuseableButton", "click CloseActionPanelButton");
			Play.Report("Do Nothing");
			// At 3.8 seconds the research-complete panel is already active, though its text is
			// checked only a second later.
			Play.Lines("click CloseQuarterPanelButton", "wait 3.8");
			Assert.True(NewCardAckPanelManager.selfRef.RESEARCH_COMPLETE_PANEL.activeSelf);
			Assert.Contains("BUZZER SELF SERVED TECH\nIS NOW\nAVAILABLE!", Play.Lines("wait 1", "show"));
			// Research unlocks two cards, announced one after the other; each close click moves to
			// the next.
			Assert.Contains("PATENTED TAURINE INFUSED COFFEE BEANS\nIS NOW", Play.Lines("click NewCardAckPanelCloseButton", "show"));
			string cards = Play.Lines("click NewCardAckPanelCloseButton", "wait 1", "click ActionBtn", "show");
			Assert.DoesNotContain("IS NOW", cards);
			Assert.Contains("[Buzzer Self Served Tech Card]", cards);

			// The buzzer takes the second output column: 2 baristas make 7000, not 5000.
			Play.Lines("click CloseActionPanelButton", "wait 1");
			Assert.Contains("Quantity supplied curr\n  7000", Play.Report("Buzzer Self Served Tech"));
			string disabled = Play.Lines("click CloseQuarterPanelButton", "wait 6", "show");
			// After the quarter it was played in, the one-use buzzer card is listed on the disable
			// panel, and afterwards it is gone from the action cards.
			Assert.Contains("Buzzer Self Served Tech\n[Buzzer Self Served Tech Card(Clone)]", disabled);
			Assert.DoesNotContain("[DisableCardAckPanelCloseButton]", Play.Lines("click DisableCardAckPanelCloseButton", "wait 1", "show"));
			Assert.DoesNotContain("[Buzzer Self Served Tech Card]", Play.Lines("click ActionBtn", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void QuarterSummaryListsTheFiguresThatChanged()
		{
			Play.Opening();
			Play.Quarters("Do Nothing");
			// Only figures that changed this quarter are listed; demand stayed at 6000, so it has
			// no row.
			string summary = Play.Lines("click QuarterSummaryButton", "wait 1.5", "show");
			foreach (string s in new[] { "Revenue\n0\n15000\n15000", "Costs\n0\n13000\n13000", "Profit\n0\n2000\n2000" })
				Assert.Contains(s, summary);
			Assert.DoesNotContain("Demand\n", summary);
			// The changed-data keys are checked in this exact order, each with its numeric prefix
			// as stored.
			Assert.Equal(new[] { "7Revenue", "8Costs", "9Profit" }, Sim._changedData.changedDataList.Keys);
			Assert.DoesNotContain("[ClosePanelButton]", Play.Lines("click ClosePanelButton", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void AWrongCardShowsAHintThatPagesBackAndClosesIntoTheQuarter()
		{
			// Flyers while supply is short of demand is a wrong choice: a hint stops the quarter.
			Play.Opening();
			// Five seconds into the quarter the hint has stopped it; with one page, no paging
			// buttons show yet.
			string hint = Play.Lines("click ActionBtn", "click Flyers Card", "click ConfirmActionButton", "wait 5", "show");
			Assert.Contains("Flyers bring more customers, but you can't serve the ones you have.", hint);
			Assert.DoesNotContain("[DialouguePrevButton]", hint);
			// One page: OK shows the paging buttons, both greyed out.
			string paged = Play.Lines("click DialougueOkButton", "click DialouguePrevButton", "show");
			Assert.Contains("[DialouguePrevButton] (not pressable)\n[DialougueNextButton] (not pressable)", paged);
			Assert.Contains("Flyers bring more customers", paged);
			// The second OK closes the hint, and the quarter then resumes.
			string after = Play.Lines("click DialougueOkButton", "show");
			Assert.DoesNotContain("Flyers bring more customers", after);
			// Flyers raised demand from 6000 to 7000, which the report shows once the rest of the
			// quarter has run.
			Assert.Contains("Quantity demanded curr\n  7000", Play.Lines("wait 20", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		// The rules the jobs rest on.

		[Fact]
		public void TurningTheTutorialOffInSettingsStopsTheStepsToCome()
		{
			UpToTheTutorial();
			Play.Lines("wait 2");
			// The checkbox is switched with settings opened and closed around it; the tutorial's
			// farewell line then shows.
			Assert.Contains("Tutorial assistant is now out of job :(", Play.Lines("click SettingsButton", "click TutorialModeCheckbox", "click SettingsButton", "show"));
			// The Action step is done after the switch, and the Info step that would follow must
			// not appear.
			string next = Play.Lines("click ActionBtn", "click CloseActionPanelButton", "wait 3", "show");
			Assert.DoesNotContain("Tap the Info button", next);
			Assert.False(TutorialManager.selfRef.isInTutorial);
			Assert.Contains("[SummaryBtn]", next);
		}

		[Fact]
		public void AYearEndAtNinetyPercentOpensItsLessonAndAOnePageLessonReadsOKAfterAHint()
		{
			Play.Opening();
			Play.Quarters("Flyers", "Do Nothing", "Do Nothing");
			// Sets the total market share from demand so the computed percentage lands at 90,
			// which the next assertion checks before the year's last quarter.
			Sim._totalMarketShare = Sim._totalDemand * 10 / 9;
			Assert.Equal(90, Sim.getMarketSharePercentage);
			Play.Report("Do Nothing");
			string lesson = Play.Lines("click CloseQuarterPanelButton", "wait 6", "click YearSummaryButton", "click CloseYearSummaryButton", "wait 5", "show");
			// At 90 percent the year-end lesson is this one. With a single page, its button reads
			// OK.
			Assert.Contains("You hold most of the market, so rivals can hardly compete.\n[LessonButton]\n  OK\n", lesson);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void OnceTheChartScrollsEachDotKeepsItsOwnQuartersCashAndLabel()
		{
			// Three years doing nothing, 2000 a quarter: nine dots fit, the last is the cash after Year 3 Q4. Year 1 Q4,
			// the oldest of the nine, ends with 300000 more, beyond the chart's 200000 bound: it sets the scale, so its
			// dot stands at the top edge (half the chart's 300 high) and not above it.
			Play.Opening();
			Play.Quarters("Do Nothing", "Do Nothing", "Do Nothing");
			// The extra cash is added during Year 1 Q4, so that quarter's dot records 21000 plus
			// 300000 plus the quarter's 2000, which is 323000. It is taken back off before the
			// next quarter, so the later dots are unaffected.
			Sim._money += 300000;
			Play.Quarters("Do Nothing");
			Sim._money -= 300000;
			// Seven more quarters and the Report make twelve in all, so the last dot is Year 3 Q4
			// with 15000 plus 12 times 2000, which is 39000.
			Play.Quarters(Enumerable.Repeat("Do Nothing", 7).ToArray());
			Play.Report("Do Nothing");
			string chart = Play.Lines("click CloseQuarterPanelButton", "wait 6", "show");
			// Of twelve quarters only nine dots remain: Year 1 Q4 through Year 3 Q4.
			Assert.Equal(9, chart.Split('\n').Count(l => l == "[HistDataDot(Clone)]"));
			// The #9 suffix picks the ninth dot of that name, the newest.
			Assert.Contains("Year 3\nQ4\n39000", Play.Lines("click HistDataDot(Clone)#9", "show"));
			// The first dot under the line parent is taken as the oldest, Year 1 Q4, whose label
			// and cash must still be its own.
			HistDataDotObj oldest = HistoricalPanelManager.selfRef.LINEPARENT.GetComponentInChildren<HistDataDotObj>();
			Assert.Equal("Year 1\nQ4 323000", oldest.quarterYear + " " + oldest.money);
			Assert.Equal(150f, oldest.GetComponent<RectTransform>().anchoredPosition.y);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void AnEmptyCafeNameBecomesNoName()
		{
			Play.IntoGame();
			// Confirming with nothing typed names the cafe No Name.
			Assert.Contains("Welcome to No Name!", Play.Lines("wait 2", "click CloseAllDialougueButton", "wait 1", "click InputPanelButton", "wait 2", "show"));
			Assert.Equal("No Name", Sim._cafeName);
		}

		[Fact]
		public void CardsAreRefusedForCashSupplyAndFullLabour()
		{
			// Labour from the data sheet: 2 baristas make 5000, 3 make 7000, 4 (the most) make 8000.
			Play.Opening();
			string cards = Play.Lines("click ActionBtn", "show");
			Assert.Contains("OPEN NEW STORE\n  25000", cards);
			// The store costs 25000 against a cash of 15000, so it is refused for cash.
			Assert.Contains("You do not have the required cash to do this action!", Play.Lines("click Open New Store Card", "show"));
			// TV Ads is refused while supply of 5000 is short of demand.
			Assert.Contains("There isn't enough supply!", Play.Lines("click CloseAckUnuseableButton", "click TV Ads Card", "show"));
			Play.Lines("click CloseAckUnuseableButton", "click CloseActionPanelButton");
			// Each Hire adds a barista, and the report's labour goes 3/4 and then 4/4 as output
			// rises to 7000 and then 8000.
			Assert.Contains("Labour curr\n  3/4", Play.Quarters("Hire"));
			Assert.Equal(7000, Sim._totalSupplyOutput);
			Assert.Contains("Labour curr\n  4/4", Play.Quarters("Hire"));
			Assert.Equal(8000, Sim._totalSupplyOutput);
			// At 4/4 Hire is refused, but with output now 8000, TV Ads is accepted and selected.
			Assert.Contains("Current Labor is at its maximum capacity!", Play.Lines("click ActionBtn", "click Hire Card", "show"));
			Assert.Contains("TV Ads\n", Play.Lines("click CloseAckUnuseableButton", "click TV Ads Card", "show"));
			Assert.Equal("TV Ads", ActionsManager.selfRef.getSelectedCardName());
		}

		[Fact]
		public void ACardAfterDoingNothingCountsThatQuarterAndItsCostComesOffTheProfit()
		{
			Play.Opening();
			Play.Quarters("Do Nothing");
			// Hire is played in the second quarter, after a quarter of doing nothing, so the
			// report also carries that quarter's profit as the previous one.
			string report = Play.Report("Hire");
			// 7000 made, 6000 wanted and sold at 3; 3 wages of 5000, the rent of 3000 and the card's 1000
			// come off the profit, the report's and the sim's alike.
			foreach (string s in new[] { "Labour curr\n  3/4", "Quantity supplied curr\n  7000", "Total revenue curr\n  18000",
				"Variable cost curr\n  18000", "Action cost curr\n  1000", "Total cost curr\n  19000", "Profit prev\n  2000", "Profit curr\n  -1000" })
				Assert.Contains(s, report);
			Assert.Equal(6000, Sim._toSell);
			Assert.Equal(-1000, Sim._profit);
			// Traced: 17000 after the first quarter, less the loss of 1000, leaves 16000.
			Assert.Equal(16000, Sim._money);
		}
	}
}
