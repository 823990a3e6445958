/*
 * Checks stage 1's panels by opening each one in a game started with Play.Opening, reading both
 * the printed screen and the scene objects behind it. Item finds an achievement's list entry by
 * id, Ticks turns the shown text into the names of ticked checkboxes, and Sim sets the live
 * figures that the pie charts, stats and achievement conditions read. Some tests build
 * AchievementObj instances straight from JSON, so the condition parser and the reveal rule are
 * checked apart from the UI. Most tests close by asserting that no exception was recorded.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// Stage 1 panels: achievements, objectives, detail pages, cafe stats, settings, cheats and dev panels, and
	// the rules they rest on.
	public class PanelTests
	{
		// The names of the ticked checkboxes in what shows.
		static string Ticks(string shown)
		{
			string[] l = shown.Split('\n');
			// Starts at index 1 so each line has a previous one. A checkbox counts as ticked when
			// the line after its [NameCheckbox] heading reads exactly "  ticked", and its name
			// comes out without brackets or Checkbox: "[SepiaCheckbox]" followed by "  ticked"
			// gives Sepia. Names keep the order shown.
			return string.Join(" ", Enumerable.Range(1, l.Length - 1).Where(i => l[i] == "  ticked" && l[i - 1].EndsWith("Checkbox]")).Select(i => l[i - 1].Trim('[', ']').Replace("Checkbox", "")));
		}

		/// <summary>
		/// First throws if no item carries the id, so a test asking for an unlisted achievement
		/// fails here.
		/// </summary>
		static AchievementPanelItem Item(string id) => AchievementPanelManager.selfRef.ACHIEVEMENT_ITEM_PARENT.transform.Cast<Transform>().Select(t => t.GetComponent<AchievementPanelItem>()).First(i => i._id == id);
		static SimVar Sim => SimManager.selfRef.var;

		[Fact]
		public void AchievementListDetailsAndTheQuarterPopUps()
		{
			Play.Opening();
			string list = Play.Lines("click AchievementPanelBtn", "show");
			// The fourth entry stays hidden until revealed: it cannot be pressed and shows as ???.
			Assert.Contains("[AchievementItem(Clone)]\n  Open for Business\n  0/1\n[AchievementItem(Clone)]\n  Curious Mind\n  0/1\n[AchievementItem(Clone)]\n  Word of Mouth\n  0/1\n"
				+ "[AchievementItem(Clone)] (not pressable)\n  ???\n", list);
			Assert.True(Item("ACH03").LOCKIMG.activeSelf && Item("ACH03").GREYOUT_BACKING.activeSelf);
			Assert.Contains("Finish your first quarter of trading.\nPick any card and play the quarter.\nYour first sales!\n[CloseAchievementDetailsButton]",
				Play.Lines("click AchievementItem(Clone)", "show"));
			// #2 picks the second button of that name, here Curious Mind.
			Assert.Contains("Fund a round of research.\nPlay the Research card.\n",
				Play.Lines("click CloseAchievementDetailsButton", "click AchievementItem(Clone)#2", "show"));
			Assert.DoesNotContain("Curious Mind", Play.Lines("click CloseAchievementDetailsButton", "click CloseAchieveExpandButton", "show"));

			// Report plays the card up to the quarter report; closing it and waiting then brings
			// the achievement pop-ups.
			Play.Report("Hire");
			Assert.Contains("Open for Business\n1/1\n[AchievementCompletedButton]", Play.Lines("click CloseQuarterPanelButton", "wait 5", "show"));
			// Completing Open for Business reveals Healthy Savings, shown in a second pop-up.
			Assert.Contains("Healthy Savings\n0/2\n[AchievementRevealedButton]", Play.Lines("click AchievementCompletedButton", "show"));
			string after = Play.Lines("click AchievementRevealedButton", "wait 2", "click AchievementPanelBtn", "show");
			Assert.DoesNotContain("[AchievementRevealedButton]", after);
			Assert.Contains("  Open for Business\n[AchievementItem(Clone)]", after);
			Assert.Contains("[AchievementItem(Clone)]\n  Healthy Savings\n  0/2\n", after);
			// A completed entry shows its trophy and a full bar.
			Assert.True(Item("ACH01").TROPHYIMG.activeSelf);
			Assert.Equal(1f, Item("ACH01").FILL_IMAGE.fillAmount);
			Assert.Contains("[ActionBtn]", after);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void ObjectivesPanelAndAnItemsDetails()
		{
			Play.Opening();
			string panel = Play.Lines("click ObjectiveMainButton", "show");
			// Only the market share goal is named; the other two show ?, yet their details still
			// open.
			Assert.Contains("ACHIEVE MONOPOLY STATUS\nYou can achieve monopoly status by achieving ONE of the following sub-goals:\n"
				+ "[MarketShareObjective]\n  80% Market Share\n[PatentObjective]\n  ?\n[SupplyMonopolyObjective]\n  ?\n[CloseObjectivesButton]", panel);
			string details = Play.Lines("click PatentObjective", "show");
			Assert.Contains("Technology Patent\nResearch and patent a coffee no rival may sell.\nBecome a Monopoly\n[CloseObjectiveDetailsButton]", details);
			// The details replace the list rather than sitting over it.
			Assert.DoesNotContain("[MarketShareObjective]", details);
			Assert.DoesNotContain("Technology Patent", Play.Lines("click CloseObjectiveDetailsButton", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void DetailPagesShowStoresAndMarketShareAndPage()
		{
			Play.Opening();
			// The tutorial left the pages at the store info.
			string stores = Play.Lines("click SummaryBtn", "show");
			// Labour 2/4, then 6000 and 5000, the demand and output the held cafe also shows.
			Assert.Contains("2/4\n6000\n5000\n[FwdBtn]\n[BackBtn]\n[CloseDetailsButton]", stores);
			// Player 6000 of 27000 (22.2%), the rivals 9000, 7000 and 5000.
			string shares = "22%\n33%\n26%\n19%\nBean There\nBean Barn\nCuppa Corner\nDaily Grind\n[FwdBtn]";
			// Each share rounds on its own: 6000, 9000, 7000 and 5000 of 27000 are 22.2, 33.3,
			// 25.9 and 18.5, giving 22, 33, 26 and 19, which sum to 100.
			Assert.Contains(shares, Play.Lines("click FwdBtn", "show"));
			// Forward from the shares page comes back to the stores page, so the two pages go
			// round.
			Assert.Contains("2/4\n6000", Play.Lines("click FwdBtn", "show"));
			Assert.Contains(shares, Play.Lines("click BackBtn", "show"));
			// A rival selling nothing has no slice, and has it again once it sells.
			Sim._competeDemandList["Daily Grind"] = 0;
			// Without Daily Grind the total is 22000: 27.3, 40.9 and 31.8 round to 27, 41 and 32.
			Assert.Contains("27%\n41%\n32%\nBean There", Play.Lines("click FwdBtn", "click FwdBtn", "show"));
			Sim._competeDemandList["Daily Grind"] = 5000;
			Assert.Contains(shares, Play.Lines("click FwdBtn", "click FwdBtn", "show"));
			Assert.DoesNotContain("[FwdBtn]", Play.Lines("click CloseDetailsButton", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void HoldingTheCafeShowsItsStatsUntilReleased()
		{
			Play.Opening();
			string held = Play.Lines("hold Cafe 1");
			// Cut at "while held:" so only text printed during the hold is checked; Ouput is the
			// game's own spelling.
			Assert.Contains("Labour: 2/4\nOuput: 5000\nDemand: 6000 unit(s)", held.Substring(held.IndexOf("while held:")));
			Assert.DoesNotContain("Labour: 2/4", Play.Lines("show"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void EachSettingFlipsItsTickAndItsEffectAndDefaultsResetThem()
		{
			Play.Opening();
			SettingsManager sm = Object.FindObjectOfType<SettingsManager>();
			// The defaults: raycasting, canvas, both shadows and tutorial mode are ticked.
			Assert.Equal("Raycasting Canvas BuildingShadows CivilianShadows TutorialMode", Ticks(Play.Lines("click SettingsButton", "show")));
			// Battery saving turns the shadows and colliders off, those already off too.
			string battery = Play.Lines("click BuildingShadowsCheckbox", "click BatterySavingCheckbox", "show");
			Assert.Equal("BatterySaving Raycasting Canvas TutorialMode", Ticks(battery));
			Assert.Contains("Battery saving mode: ON", battery);
			Assert.False(sm.buildingShadows.activeSelf || sm.treeShadows.activeSelf || sm.buildingColliders.activeSelf || SettingsManager.renderCivilianShadows);

			string all = Play.Lines("click SepiaCheckbox", "click CheatsCheckbox", "click BuildingShadowsCheckbox",
				"click CivilianShadowsCheckbox", "click GlobalWarmingCheckbox", "click UltraBatterySavingCheckbox", "click DrawCiviliansCheckbox", "click TutorialModeCheckbox", "show");
			Assert.Equal("BatterySaving Sepia Raycasting Canvas Cheats BuildingShadows CivilianShadows UltraBatterySaving DrawCivilians", Ticks(all));
			// Turning tutorial mode off shows its own note.
			Assert.Contains("Tutorial assistant is now out of job :(", all);
			Assert.True(SettingsManager.cheatsEnabled && sm.buildingShadows.activeSelf && SettingsManager.renderCivilianShadows);
			// Each civilian is the first child of an entry under randomCivilianParent.
			CivilianObj[] civilians = sm.randomCivilianParent.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<CivilianObj>()).ToArray();
			Assert.True(civilians.Length > 0 && civilians.All(c => c.underShadow));
			// With the DrawCivilians box ticked, the civilians' parent is inactive; with
			// TutorialMode unticked, tutorials are off.
			Assert.False(sm.randomCivilianParent.gameObject.activeSelf || TutorialManager.selfRef.enableTutorials);
			// With ultra battery saving on, the target frame rate is 5.
			Assert.Equal(5, Application.targetFrameRate);

			// Civilians drawn again first: with them hidden, the shadows' reset throws (SettingsManager.toggleCivilianShadows).
			string reset = Play.Lines("click DrawCiviliansCheckbox", "click DefaultSettingsButton", "show");
			Assert.Equal("Raycasting Canvas Cheats BuildingShadows CivilianShadows TutorialMode", Ticks(reset));
			Assert.Contains("Reset successful", reset);
			Assert.True(sm.buildingColliders.activeSelf && TutorialManager.selfRef.enableTutorials);
			// Battery saving went off while ultra battery saving was on, then ultra went off: 30 frames a second again.
			Assert.Equal(30, Application.targetFrameRate);

			// Without raycasting no press reaches the canvas; without the canvas nothing on it shows.
			Assert.Contains("can't be reached", Play.Lines("click RaycastingCheckbox", "click CanvasCheckbox"));
			// Called directly because no press can reach the checkbox now.
			sm.toggleRaycasting();
			Assert.DoesNotContain("[SettingsButton]", Play.Lines("click CanvasCheckbox", "show"));
			// The Canvas component itself is disabled, not only left out of the printout.
			Assert.False(sm.canvas.GetComponent<Canvas>().enabled);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void CheatsAddGoldShownAndDevPanelsShowTheFigures()
		{
			Play.Opening();
			string dev = Play.Lines("click SettingsButton", "click CheatsCheckbox", "click DevPanelButton", "show");
			Assert.Contains("Developer Mode: ON", dev);
			// Markshare 22 is 6000 of 27000 in whole percent.
			Assert.Contains("Money\n  15000\nSupply\n  5000\nDemand\n  6000\nTotmarkshare\n  27000\nMarkshare\n  22\n", dev);
			Assert.DoesNotContain("Developer Mode", Play.Lines("click DebugPanelButton", "show"));
			Assert.Contains("0\n200\n4\n2\n100\n600\nYouth\nFinance\nPeak\n1\n", Play.Lines("click DevPanel2Button", "show"));

			// Only with the achievement list open too does holding 4 s add: 50000 a second, to the game's money.
			Assert.Contains("\n15,000\n", Play.Lines("hold FreeGoldButton 5", "show"));
			// Money shows with thousands separators; the 5-second hold passes the 4 seconds
			// needed, and the shown figure matches Sim._money.
			Assert.Contains("\n66,677\n", Play.Lines("click AchievementPanelBtn", "hold FreeGoldButton 5", "wait 1", "show"));
			Assert.Equal(66677, Sim._money);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void AchievementProgressCountsQuartersAndCompletionRevealsTheNext()
		{
			Play.Opening();
			Play.Quarters("Hire");

			// Healthy Savings: two quarters ending with 20000; the first moves its bar half way, no pop-up.
			Sim._money = 60000;
			Play.Report("Do Nothing");
			string half = Play.Lines("click CloseQuarterPanelButton", "wait 5", "show");
			Assert.DoesNotContain("[AchievementCompletedButton]", half);
			Assert.Contains("[ActionBtn]", half);
			Assert.Contains("  Healthy Savings\n  1/2\n", Play.Lines("click AchievementPanelBtn", "show"));
			// One of two quarters gives a fill of 0.5, compared to three decimals.
			Assert.Equal(0.5f, Item("ACH03").FILL_IMAGE.fillAmount, 3);

			Play.Lines("click CloseAchieveExpandButton");
			Play.Report("Do Nothing");
			Assert.Contains("Healthy Savings\n2/2\n[AchievementCompletedButton]", Play.Lines("click CloseQuarterPanelButton", "wait 5", "show"));
			// Completing Healthy Savings reveals Chain Store, ACH05, whose lock then clears.
			Assert.Contains("Chain Store\n0/1\n[AchievementRevealedButton]", Play.Lines("click AchievementCompletedButton", "show"));
			Assert.Contains("  Chain Store\n  0/1\n", Play.Lines("click AchievementRevealedButton", "click AchievementPanelBtn", "show"));
			Assert.False(Item("ACH05").LOCKIMG.activeSelf);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void AchievementConditionHoldsOnlyWhenEveryPartHolds()
		{
			Play.Opening();
			// Make builds an achievement with two counts to go, revealed by ACH01 or ACH02, from a
			// condition of '#'-joined Key:value parts; JObject.Parse accepts the unquoted names
			// and single quotes.
			AchievementObj Make(string condition) => new AchievementObj(JObject.Parse("{id:'X',desc:'',longDesc:'',hint:'',reward:'',maxCount:2,revealedBy:'ACH01,ACH02',condition:'" + condition + "'}"));
			// After the opening: 15000 cash, one store, turn 1, 22% of the market, no card played.
			AchievementObj met = Make("Money:15000#Stores:1#ReachedTurn:1#MarketShare:22#ActionCount:Hire,0");
			// Each processing that finds every part true takes one off count: 2 to 1 gives
			// reduceCount, and 1 to 0 gives reduceAndComplete.
			Assert.Equal(AchievementObj.AchieveStat.reduceCount, met.processAchievement());
			Assert.Equal(AchievementObj.AchieveStat.reduceAndComplete, met.processAchievement());
			// After finishAchievement it reports complete, and count stays at 0.
			met.finishAchievement();
			Assert.Equal(AchievementObj.AchieveStat.complete, met.processAchievement());
			Assert.Equal(0, met.count);
			// Each fails one way: cash above 15000, a store count that cannot be both 1 and 2,
			// turn 2 not reached, 23% above 22, one Hire with none played, and a key the parser
			// does not know.
			foreach (string unmet in new[] { "Money:15001", "Stores:1#Stores:2", "ReachedTurn:2", "MarketShare:23", "ActionCount:Hire,1", "Unknown:1" })
			{
				AchievementObj a = Make(unmet);
				Assert.Equal(AchievementObj.AchieveStat.na, a.processAchievement());
				// A failed check leaves count untouched.
				Assert.Equal(2, a.count);
			}

			// Revealed by any one of its list once that one is completed, never when itself complete.
			Assert.False(met.checkIfRevealed());
			// Marking ACH02 completed is enough to reveal a fresh achievement that lists it,
			// whatever its own condition.
			AchievementManager.selfRef.var._completedList.Add("ACH02");
			Assert.True(Make("Money:0").checkIfRevealed());
		}

		[Fact]
		public void MarketSharePiesRoundEachShareAndGiveTheDriftToTheLastSlice()
		{
			Play.Opening();
			// Player 3334, rivals 3333, 0 and 3333 of 10000: 33% each, the hidden empty slice, and the
			// last takes the 1% the rounding lost.
			Sim._totalDemand = 3334;
			Sim._totalSupplyOutput = 0;
			List<string> rivals = Sim._competeDemandList.Keys.ToList();
			int[] demand = { 3333, 0, 3333 };
			for (int i = 0; i < 3; i++) Sim._competeDemandList[rivals[i]] = demand[i];
			string pies = Play.Lines("click SummaryBtn", "click FwdBtn", "show");
			// 3334, 3333 and 3333 of 10000 give 33.34, 33.33 and 33.33, each 33, summing to 99;
			// the last shown slice takes the missing 1 and reads 34.
			Assert.Contains("33%\n33%\n34%\nBean There\nBean Barn\nCuppa Corner\nDaily Grind", pies);
			Image[] slices = Object.FindObjectOfType<PieChartPanelManager>().marketSharePieParent.transform.Cast<Transform>().Select(t => t.GetComponent<Image>()).ToArray();
			// The rival with no demand gets no slice.
			Assert.False(slices[2].gameObject.activeSelf);
			// The last slice fills its 0.3333 share plus the 0.01 the rounding lost.
			Assert.Equal(0.3433f, slices[3].fillAmount, 3);
			Assert.Equal(0.6666f, slices[1].fillAmount, 3);
			Assert.Equal("", Play.Exceptions);
		}
	}
}
