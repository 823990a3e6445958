/*
 * Plays stage 1 to its endings through the Play helper: each test starts a game with Play.Opening,
 * plays cards with Play.Quarters, then steps the scene with scripted wait, click and show commands
 * and checks the printed text. The Sim shortcut reads and sets the live SimVar directly, so a test
 * can reach a win or loss state quickly. Tests that report to the portal hold a Portal in a using
 * block and read its Log of form posts. Most tests end by asserting Play.Exceptions is empty, so
 * an error recorded during play fails them even when the output looked right.
 */
using System;
using System.IO;
using MonopolyCafe;
using Xunit;

namespace Game.Tests
{
	// Ending stage 1: win, lose, quit, try again, the guest's ad and the reports to the portal, then the win
	// and lose rules they rest on.
	public class EndingTests
	{
		/// <summary>
		/// Expression-bodied, so every use reads SimManager.selfRef afresh and follows whichever
		/// game is current, as after Try Again starts a new one.
		/// </summary>
		static SimVar Sim => SimManager.selfRef.var;

		[Fact]
		public void ThePatentWinsThroughTheWinDialoguesAndContinueGoesToTheMenu()
		{
			Play.Opening();
			Play.Quarters("Research", "Do Nothing", "Patented Taurine Infused Coffee Beans");
			Assert.Contains("Your patent means no rival may sell your special beans.\n[LessonButton]", Play.Lines("wait 3", "show"));
			Assert.Contains("Well done! Your patent made you the only seller of your coffee.",
				Play.Lines("click LessonButton", "wait 2", "click LessonButton", "wait 2", "show"));
			Assert.Contains("Stage 1 complete.", Play.Lines("click DialougueOkButton", "wait 2", "click DialougueOkButton", "wait 2", "show"));
			Assert.Contains("[WinGameContinueButton]", Play.Lines("click DialougueOkButton", "wait 2", "click DialougueOkButton", "wait 2", "show"));
			string end = Play.Printed("click WinGameContinueButton", "wait 5", "show");
			// The splash heading directly followed by the menu heading shows Continue went back
			// through the splash to the menu.
			Assert.Contains("== scene 0 (splash)\n== scene 3 (menu)", end);
			Assert.Contains("[GuestButton]", end);
			// A regex with \s+, so the three messages need only follow one another in this order,
			// whatever whitespace lies between.
			Assert.Matches("END STAGE 1\\s+Ad shown\\s+Ad closed", end);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void AGuestLosingOnMoneySeesTheAdSendsNothingAndTriesAgainInANewGame()
		{
			using (Portal portal = new Portal())
			{
				Play.Opening();
				// Two hires and an expansion leave money below zero, so this game is lost on
				// money.
				Play.Quarters("Hire", "Hire", "Expand Store");
				Assert.True(Sim._money < 0);
				Assert.Contains("[GameOverTryAgainButton]", Play.Lines("show"));
				string again = Play.Printed("click GameOverTryAgainButton", "wait 3", "show");
				Assert.Matches("END STAGE 1 CONT\\s+Ad shown\\s+Ad closed", again);
				Assert.Contains("== scene 1 (game)", again);
				Assert.Contains("Welcome! You have just opened a small cafe in a busy town.", again);
				// Try Again starts over rather than continuing: money is back to the opening 15000
				// and the turn to 1.
				Assert.Equal(15000, Sim._money);
				Assert.Equal(1, Sim._turnNum);
				// As a guest nothing reaches the portal, so no /api/v2/ path appears in its log.
				Assert.DoesNotContain("/api/v2/", portal.Log);
			}
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void ALoggedInPlayerReportsStartRedFlagsAndEndWithItsTokenThenQuits()
		{
			using (Portal portal = new Portal())
			{
				Play.Opening(logIn: true);
				Play.Quarters("Flyers", "Hire", "Hire", "Expand Store", "Hire", "Do Nothing");
				// These six quarters end in a loss, so Quit is offered; it goes back through the
				// splash to the menu and shows no ad.
				string end = Play.Printed("click GameOverQuitButton", "wait 5", "show");
				Assert.Contains("== scene 0 (splash)\n== scene 3 (menu)", end);
				Assert.DoesNotContain("Ad shown", end);

				// who is the field sequence every report carries, ending with the token the login
				// stored in OptionManager.
				string log = portal.Log, who = "username=alice courseId=YOUR_COURSE_ID token=" + OptionManager.token;
				Assert.NotEqual("", OptionManager.token);
				// The trailing newline makes status=1 the last field of that post, so a longer
				// value cannot match.
				Assert.Contains("/api/v2/updateCourseStatus " + who + " status=1\n", log);
				Assert.Contains("/api/v2/analytic username=alice qnNum=0 isCorrect=false courseId=YOUR_COURSE_ID token=" + OptionManager.token, log);
				Assert.Contains("/api/v2/analytic username=alice qnNum=1 isCorrect=true courseId=YOUR_COURSE_ID token=" + OptionManager.token, log);
				// One code per quarter in play order: Flyers A05, Hire A02, Expand Store A03, Do
				// Nothing A01; ACH01 is the one achievement earned.
				Assert.Contains("/api/v2/logUserData " + who + " actionPerTurnStr=[\"A05\",\"A02\",\"A02\",\"A03\",\"A02\",\"A01\"] achievementStr=[\"ACH01\"]", log);
				Assert.True(log.IndexOf("status=1") < log.IndexOf("status=2"));
			}
			Assert.Equal("", Play.Exceptions);
		}

		// Two talks take 6000 off the exclusive deal: its 14000 is paid from 15500; after the Flyers hint its two-page
		// lesson still reads Next, then OK.
		[Fact]
		public void TwoNegotiatesBringTheExclusiveDealWithinReachAndItWins()
		{
			Play.Opening();
			Play.Quarters("Flyers", "Negotiate", "Negotiate");
			Assert.Equal(15500, Sim._money);
			Play.Quarters("Sign Exclusive Coffee Beans Supply");
			Assert.True(Sim._ownershipMonopoly);
			Assert.Contains("You signed an exclusive deal for all the town's coffee beans.\n[LessonButton]\n  Next\n", Play.Lines("wait 3", "show"));
			Assert.Contains("Owning a key input gives you a supply monopoly.\n[LessonButton]\n  OK\n", Play.Lines("click LessonButton", "wait 5", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		// The third win: three stores and a market share of 80 or more, neither alone.
		[Fact]
		public void MarketShareWinsOnlyWithThreeStoresAndEightyPercent()
		{
			Play.Opening();
			// 8000 of 10000 is exactly 80%, but with two stores the win must not fire.
			Sim._totalDemand = 8000;
			Sim._totalMarketShare = 10000;
			Sim._store = 2;
			Play.Lines("wait 1");
			Assert.False(EventDirectorManager.selfRef.var._endGame);
			Sim._store = 3;
			Sim._totalMarketShare = 10100;
			// 8000 of 10100 is about 79.2%, which comes out as 79, one short, so three stores
			// alone do not win either.
			Assert.Equal(79, Sim.getMarketSharePercentage);
			Play.Lines("wait 1");
			Assert.False(EventDirectorManager.selfRef.var._endGame);
			Sim._totalMarketShare = 10000;
			Assert.Contains("With three stores and most of the market, you are now a monopoly.", Play.Lines("wait 3", "show"));
			Assert.True(EventDirectorManager.selfRef.var._endGame);
			Assert.Contains("Well done! You now sell most of the town's coffee.", Play.Lines("click LessonButton", "wait 2", "click LessonButton", "wait 2", "show"));
			Assert.Equal("", Play.Exceptions);
		}

		// Money of exactly 0 goes on; the turn that reaches the data sheet's game-over year loses.
		[Fact]
		public void ZeroMoneyGoesOnAndTheGameOverYearLoses()
		{
			Play.Opening();
			// From -2000 at turn 11, one Do Nothing quarter lands money on exactly 0, in the year
			// before the game-over year.
			Sim._money = -2000;
			Sim._turnNum = 11;
			Play.Quarters("Do Nothing");
			Assert.Equal(0, Sim._money);
			Assert.Equal(Constants.gameOverYear - 1, SimManager.selfRef.fullYear);
			Assert.DoesNotContain("[GameOverQuitButton]", Play.Lines("show"));
			Play.Quarters("Do Nothing");
			Assert.Equal(Constants.gameOverYear, SimManager.selfRef.fullYear);
			// Money is positive here, so only reaching the game-over year can account for the
			// loss.
			Assert.True(Sim._money > 0);
			Assert.Contains("[GameOverQuitButton]", Play.Lines("show"));
			Assert.Equal("", Play.Exceptions);
		}
	}
}
