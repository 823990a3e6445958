/*
 * Plays stage 2 through Play's scripted input lines and checks the printed screen text along with
 * the live SimManager and DemographicManager state. The tests cover the dialogue's paging, the
 * survey and demographic panels, and single pricing cards whose timed effects run out. They also
 * play whole card sequences that end in the win or in the regulator's loss. The last test calls
 * the demographic manager's duration and revenue methods directly, in the order a quarter uses
 * them. Most tests end by asserting that Play recorded no exceptions.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
	// Stage 2 from the stage-select button: survey, demographics, pricing cards and their lessons, timed effects,
	// the win and the regulator's loss; then the rules they rest on.
	public class StageTwoTests
	{
		/// <summary>
		/// These are expression-bodied properties, so each use reads selfRef again instead of
		/// keeping one instance; after Host.Driver.Start begins a new game they point at that
		/// game's managers.
		/// </summary>
		static SimVar Sim => SimManager.selfRef.var;
		static DemographicManager Demo => DemographicManager.selfRef;

		// What the survey's pie shows for an age group's share of the district's population or customers.
		static string Share(string age, string district, System.Func<DemographicObj, int> of)
		{
			// The share is summed over every row of the district, whatever its time slot, then
			// rounded half up to a whole percent. For example, 1000 of 3900 gives 25.64 + 0.5,
			// which truncates to 26, so the result is "26%".
			var rows = Demo.demoList.Where(d => d.district == district);
			return (int)(rows.Where(d => d.ageGroup == age).Sum(of) * 100f / rows.Sum(of) + .5f) + "%";
		}

		// A dialogue's pages forward by OK, then back by Prev, and OK closes it.
		[Fact]
		public void DialoguePagesGoForwardAndBackAndClose()
		{
			Play.IntoGame("Stage2Button");
			Assert.Contains("Stage 2: you are now the only cafe in town.", Play.Lines("wait 3", "show"));
			// Each OK is followed by a wait so the next page has time to appear before the screen
			// is printed.
			string last = Play.Lines("click IDlogOkButton", "wait 2", "click IDlogOkButton", "wait 2", "show");
			Assert.Contains("Watch the happiness bar.", last);
			// On the last page Next is greyed out and Prev can be pressed; the first page, checked
			// below, is the other way round.
			Assert.Contains("[IDlogNextButton] (not pressable)\n[IDlogPrevButton]\n", last);
			string back = Play.Lines("click IDlogPrevButton", "wait 1", "show");
			Assert.Contains("Stage 2: you are now the only cafe in town.", back);
			Assert.Contains("[IDlogNextButton]\n[IDlogPrevButton] (not pressable)", back);
			Assert.Contains("[IDlogNextButton] (not pressable)\n[IDlogPrevButton]\n", Play.Lines("click IDlogNextButton", "show"));
			Assert.Contains("Watch the happiness bar.", Play.Lines("click IDlogPrevButton", "click IDlogOkButton", "wait 2", "show"));
			Assert.DoesNotContain("[IDlogOkButton]", Play.Lines("click IDlogOkButton", "wait 2", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void TheStageButtonStartsStageTwoWithItsOpeningAndHappinessBar()
		{
			Play.IntoGame("Stage2Button");
			Assert.Contains("Stage 2: you are now the only cafe in town.", Play.Lines("wait 2", "show"));
			Assert.Contains("Watch the happiness bar.", Play.PopUps());
			// The stage button itself sets stage 2, full happiness and the store's stage-2 child
			// object, with no cards played yet.
			Assert.Equal(2, Sim._stage);
			Assert.True(StoreManager.selfRef.STORES[0].transform.Find("Starbux3CONST").gameObject.activeSelf);
			Assert.Equal(100, Sim._consumerHappiness);
			string town = Play.Lines("click ActionBtn", "show");
			// The happiness bar's percentage is printed just before the demographic button in the
			// action panel.
			Assert.Contains("\n100%\n[DemographicButton]", town);
			Assert.Contains("[1st Degree Card]", town);
			Assert.DoesNotContain("[Hire Card]", town);
			Assert.Contains("Price Setter", Play.Lines("click CloseActionPanelButton", "click AchievementPanelBtn", "show"));
			Assert.Equal("", Play.Exceptions);

			// The start button plays stage 1 again after a stage-2 game.
			Host.Driver.Start();
			// After the restart the player must log in as a guest and accept the terms again
			// before Start, and the game returns to stage 1.
			Assert.Contains("Welcome! You have just opened a small cafe", Play.Lines("wait 3", "click GuestButton", "click TOSCheckbox", "click TOSConfirmButton", "click StartButton", "wait 5", "show"));
			Assert.Equal(1, Sim._stage);
		}

		[Fact]
		public void TheSurveyPagesThroughTypesAndDistrictsAndShowsWhatTheSurveyCardRevealed()
		{
			Play.Opening("Stage2Button");
			string hidden = Play.Lines("click SummaryBtn", "show");
			// Before any survey card, all six values on the pie are printed as "?", ahead of the
			// three age labels.
			Assert.Contains("AGE GROUP DISTRIBUTION\nFinance\n?\n?\n?\n?\n?\n?\nYouth\nAdult\nSenior", hidden);
			Assert.Contains("DAILY COFFEE CONSUMPTION\nFinance\nYouth\n?", Play.Lines("click SurveyTypeNextButton", "show"));
			Assert.Contains("TIME OF DAILY COFFEE CONSUMPTION\nFinance", Play.Lines("click SurveyTypeNextButton", "show"));
			Assert.Contains("AGE GROUP DISTRIBUTION", Play.Lines("click SurveyTypeNextButton", "show"));
			Assert.Contains("TIME OF DAILY COFFEE CONSUMPTION", Play.Lines("click SurveyTypePrevButton", "show"));
			// Districts wrap around as well: Next from Finance gives Residential, and two Prev
			// presses from there pass Finance and land on Retail.
			Assert.Contains("\nResidential\n", Play.Lines("click SurveyTypeNextButton", "click SurveyDistNextButton", "show"));
			Assert.Contains("\nRetail\n", Play.Lines("click SurveyDistPrevButton", "click SurveyDistPrevButton", "show"));
			Assert.Contains("[YearSummaryButton]", Play.Lines("click InfoPanel2NextButton", "show"));
			Assert.DoesNotContain("DISTRIBUTION", Play.Lines("click CloseYearSummaryButton", "show"));

			// The survey card reveals one age group; the survey opens during the quarter with its lesson.
			string during = Play.Lines("click ActionBtn", "click Survey Card", "click ConfirmActionButton", "wait 5", "show");
			Assert.Contains("This survey shows what each group buys.", during);
			// Single throws unless exactly one age group has left the hidden list, which also
			// checks that the card revealed only one.
			string age = new[] { "Youth", "Adult", "Senior" }.Single(a => !Demo._hidAgePopCust.Contains(a));
			Assert.Contains("AGE GROUP DISTRIBUTION\nRetail\n", during);
			Assert.Contains(Share(age, "Retail", d => d.population), during);
			Assert.Contains(Share(age, "Retail", d => d.customers), during);
			Play.Lines("click IDlogOkButton", "click IDlogOkButton", "click CloseSurveyButton");
			Assert.Contains("Survey done! Open the details to read the results.", Play.PopUps());
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void TheDemographicPanelPagesThroughCategoriesAndDistricts()
		{
			Play.Opening("Stage2Button");
			// The panel opens on the first category of the first district; the counts below are
			// the game's starting data, compared as printed.
			Assert.Contains("Youth\n4400\nAdult\n5400\nSenior\n2700\n[DemoCatNextButton]", Play.Lines("click DemographicButton", "show"));
			Assert.Contains("Youth\n1740\nAdult\n3100\nSenior\n1210\n", Play.Lines("click DemoCatNextButton", "show"));
			Assert.Contains("Youth\n910\nAdult\n1300\nSenior\n550\n", Play.Lines("click DemoCatNextButton", "show"));
			Assert.Contains("Youth\n160\nAdult\n700\nSenior\n90\n", Play.Lines("click DemoNavNextButton", "show"));
			Assert.Contains("Youth\n1000\nAdult\n2400\nSenior\n500\n", Play.Lines("click DemoCatNextButton", "show"));
			Assert.Contains("Youth\n2200\nAdult\n1500\nSenior\n800\n", Play.Lines("click DemoNavNextButton", "show"));
			// Each press steps from the district on screen: back from Retail is Finance.
			Assert.Contains("Youth\n1000\nAdult\n2400\nSenior\n500\n", Play.Lines("click DemoNavPrevButton", "show"));
			Assert.DoesNotContain("Youth", Play.Lines("click CloseDemographicButton", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void APricingCardWithATimedEffectChangesRevenueForItsQuarterThenEnds()
		{
			Play.Opening("Stage2Button");
			Assert.Contains("New pricing cards are unlocked.", Play.Quarters("1st Degree"));
			// The row is fetched once and read after each quarter, so the asserts see its live
			// customer count.
			DemographicObj row = Demo.getDemoObj("Youth", "Retail", "NonPeak");
			string online = Play.Quarters("Online E-Commerce");
			// The card adds 300 customers to this row. Against the 24200 revenue and 6050 cups of
			// the untouched town, that is 2400 more revenue and 600 more cups.
			Assert.Equal(550, row.customers);
			Assert.Equal(26600, Sim._revenue);
			Assert.Equal(6650, Sim._toSell);
			Assert.Equal(90, Sim._consumerHappiness);
			Assert.Contains("\n90%\n", Play.Lines("show"));
			Assert.Contains("Personal online prices bring quick sales, but customers feel cheated.", online);
			Assert.Contains("Online, each shopper can be shown a different price.", online);
			Assert.Contains("Pricing cards make customers less happy.", online);

			string after = Play.Quarters("Do Nothing");
			// One quarter later the 300 customers are gone and revenue is back at the 24200
			// baseline.
			Assert.Equal(250, row.customers);
			Assert.Equal(24200, Sim._revenue);
			Assert.Equal(120000, Sim._money);
			Assert.Contains("The Online E-Commerce promotion is over.", after);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void ThirdDegreePricingReachesTheProfitTargetAndWins()
		{
			Play.Opening("Stage2Button");
			string seen = Play.Quarters("3rd Degree", "Peak and Off-Peak Hour Price", "Student Pricing", "Decrease Price in Residential Dist");
			Assert.Contains("Third degree price discrimination: different groups pay different prices.", seen);
			string end = Play.Quarters("Increase Price in Finance Dist");
			Assert.Equal(183000, Sim._money);
			// Happiness at 60 lets the stage end in the win; the next test reaches 50 and gets the
			// regulator.
			Assert.Equal(60, Sim._consumerHappiness);
			Assert.Contains("Office workers buy coffee whatever it costs (inelastic demand).", end);
			Assert.Contains("Stage 2 is over.", end);
			Assert.DoesNotContain("The regulator", end);
			Assert.Contains("[WinGameContinueButton2]", end);
			Assert.Contains("== scene 0 (splash)", Play.Lines("click WinGameContinueButton2", "wait 2"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void UnhappyCustomersBringTheRegulatorAndTheLoss()
		{
			Play.Opening("Stage2Button");
			string seen = Play.Quarters("1st Degree", "Price Haggling", "3rd Degree");
			Assert.Contains("Haggling over every cup slows the queue and annoys customers.", seen);
			Assert.Contains("Haggling lets each customer pay the most they are willing to pay.", seen);
			string end = Play.Quarters("Increase Price in Finance Dist");
			// Happiness at 50 brings the regulator's loss while money is still short of the 183000
			// the winning run reached.
			Assert.Equal(50, Sim._consumerHappiness);
			Assert.Equal(146600, Sim._money);
			Assert.Contains("The regulator has stepped in: customers find your prices unfair.", end);
			Assert.Contains("The regulator stopped your pricing before you reached the profit target.", end);
			Assert.Contains("[GameOverTryAgainButton2]\n[GameOverQuitButton2]", end);
			Assert.Contains("Stage 2: you are now the only cafe in town.", Play.Lines("click GameOverTryAgainButton2", "wait 3", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		// The regulator also steps in after four degree cards, happy customers or not; a two-quarter effect
		// runs two quarters.
		[Fact]
		public void FourDegreeCardsBringTheRegulatorAndATwoQuarterEffectRunsTwoQuarters()
		{
			Play.Opening("Stage2Button");
			Play.Quarters("2nd Degree");
			// The Buy 2 Get 1 Free effect is added in this quarter; its end message only appears
			// two quarters later.
			Assert.Contains("Second degree price discrimination: the price depends on how much you buy.", Play.Quarters("Buy 2 Get 1 Free"));
			Play.Quarters("Size Pricing");
			Assert.Contains("The Buy 2 Get 1 Free promotion is over.", Play.Quarters("Bulk Purchase Card"));
			string end = Play.Quarters("Loyalty Card Program");
			Assert.Equal(80, Sim._consumerHappiness);
			Assert.Equal(168200, Sim._money);
			Assert.Contains("The regulator has stepped in", end);
			Assert.Contains("[GameOverTryAgainButton2]", end);
			Assert.Equal("", Play.Exceptions);
		}

		// A timed effect ends by taking back only its own change: changes made to the row or to happiness
		// meanwhile stay. Revenue is loyalty × customers × price over the rows.
		[Fact]
		public void TimedEffectsUndoOnlyTheirOwnChangeAndRevenueFollowsTheRows()
		{
			Play.Opening("Stage2Button");
			int sold;
			// These are the untouched stage-2 town's totals: 24200 revenue from 6050 cups.
			Assert.Equal(24200, Demo.calculateRevenueForAll(out sold));
			Assert.Equal(6050, sold);
			DemographicObj row = Demo.getDemoObj("Adult", "Retail", "Peak");
			Demo.addDurationEffect("Adult", "Retail", "Peak", "customers", 50, 2, "Test");
			Demo.addDurationHappy(70, 1, "Test");
			row.price = 5;
			Sim._consumerHappiness -= 10;
			// The Adult Retail Peak row goes from 200 customers at price 4 to 250 at price 5, with
			// loyalty 2. Revenue moves by 2500 − 1600, giving 25100, and cups rise by 50 × 2 to
			// 6150.
			Assert.Equal(24200 + 250 * 2 * 5 - 200 * 2 * 4, Demo.calculateRevenueForAll(out sold));
			Assert.Equal(6150, sold);

			// Each quarter, durations are counted down first and expired effects are removed after
			// that; both happen twice here, once per quarter.
			Demo.updateDurationEffectDuration();
			Demo.checkDurationEnd();
			// The one-quarter happiness effect takes back only its own 70, so the separate −10
			// remains: 100 − 10 = 90.
			Assert.Equal(90, Sim._consumerHappiness);
			Assert.Equal(250, row.customers);
			Demo.updateDurationEffectDuration();
			Demo.checkDurationEnd();
			// When the two-quarter effect expires it removes its 50 customers, while the price set
			// by hand and the loyalty stay as they were.
			Assert.Equal(200, row.customers);
			Assert.Equal(5, row.price);
			Assert.Equal(2, row.loyalty);
		}
	}
}
