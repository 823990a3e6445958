/*
 * Walks the game from a fresh start through the splash and the menu scene. Play.Fresh restarts and
 * returns the splash output; scripted commands then press, type, hold and wait, and each test
 * checks the printed scene headings, buttons and messages. Logins go to a Portal the test starts,
 * or, through the PORTAL_URL environment variable, to an address with no portal or to a one-shot
 * HttpListener. The variable is set back to null in finally, so it cannot leak into later tests.
 */
using Xunit;

namespace Game.Tests
{
	// The start and the menu/login scene: the splash, the guest way in, the logins and their answers, the terms.
	public class MenuTests
	{
		[Fact]
		public void SplashLeadsToMenuAndGuestReachesTheOpeningDialogue()
		{
			string splash = Play.Fresh();
			Assert.Contains("== scene 0 (splash)", splash);
			string menu = Play.Lines("wait 3", "show");
			Assert.Contains("== scene 3 (menu)", menu);
			Assert.Contains("[GuestButton]", menu);
			// The guest must tick and confirm the terms before Start shows, and the game is
			// reached through the loading scene 2, then scene 1.
			string game = Play.Lines("click GuestButton", "click TOSCheckbox", "click TOSConfirmButton", "click StartButton", "wait 5", "show");
			Assert.Contains("== scene 2 (loading)", game);
			Assert.Contains("== scene 1 (game)", game);
			Assert.Contains("Welcome! You have just opened a small cafe in a busy town.", game);
			Assert.Contains("Your goal: become the biggest cafe in town.", game);
		}

		[Fact]
		public void LogInAnswersEachStatusAndRemembersTheTerms()
		{
			using (Portal portal = new Portal())
			{
				Play.Fresh();
				Play.Lines("wait 3");
				Assert.Contains("Wrong username or password.", Play.LogIn("alice", "nope"));
				Assert.DoesNotContain("Wrong username", Play.Lines("click CloseResponseButton", "show"));
				Assert.Contains("You do not hold course", Play.LogIn("bob", "bob123"));
				Play.Lines("click CloseResponseButton");
				Assert.Contains("is not unlocked yet", Play.LogIn("carol", "carol123"));
				Play.Lines("click CloseResponseButton");
				// A name with spaces and a capital still logs in, and the log shows alice, so the
				// game trims and lower-cases it before posting.
				string ok = Play.LogIn(" Alice ");
				Assert.Contains("Success!", ok);
				Assert.Contains("[TOSCheckbox]", ok);
				Assert.Contains("username=alice ", portal.Log);
				Assert.Contains("[StartButton]", Play.Lines("click TOSCheckbox", "click TOSConfirmButton", "show"));

				// The next run keeps the accepted terms.
				Host.Driver.Start();
				// Host.Driver.Start began a second run with no Play.Fresh, so what the first run
				// saved, the accepted terms, carries over.
				Play.Lines("wait 3");
				string again = Play.LogIn();
				Assert.DoesNotContain("[TOSCheckbox]", again);
				Assert.Contains("[StartButton]", again);
			}
		}

		[Fact]
		public void LogInWithNoPortalShowsTheNoConnectionNote()
		{
			Play.Fresh();
			// Set after Fresh and before the login, so that login goes to an address where this
			// test expects no portal.
			System.Environment.SetEnvironmentVariable("PORTAL_URL", "http://127.0.0.1:9");
			try
			{
				Play.Lines("wait 3");
				Assert.Contains("[CloseNoConnectionNote]", Play.LogIn());
			}
			finally
			{
				System.Environment.SetEnvironmentVariable("PORTAL_URL", null);
			}
		}

		[Fact]
		public void ALogInAnswerWithNoErrorKeyIsTakenAsSuccess()
		{
			// A portal that leaves out "error", which the login's answer check lets through as no error.
			System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			// Port 0 lets the system pick a free port, which is read back and released for the
			// HttpListener to take.
			free.Start();
			string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			using (System.Net.HttpListener server = new System.Net.HttpListener())
			{
				server.Prefixes.Add(url);
				server.Start();
				// Answers a single request, with JSON that has no error key.
				server.BeginGetContext(r =>
				{
					System.Net.HttpListenerResponse res = server.EndGetContext(r).Response;
					byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"status\": 1, \"message\": \"Welcome\", \"token\": \"t1\"}");
					res.OutputStream.Write(body, 0, body.Length);
					res.Close();
				}, null);
				Play.Fresh();
				System.Environment.SetEnvironmentVariable("PORTAL_URL", url);
				try
				{
					Play.Lines("wait 3");
					string ok = Play.LogIn();
					Assert.Contains("Success!", ok);
					Assert.Contains("[TOSCheckbox]", ok);
				}
				finally
				{
					System.Environment.SetEnvironmentVariable("PORTAL_URL", null);
				}
			}
		}

		[Fact]
		public void TermsConfirmOnlyAfterTickingThenTheStartButton()
		{
			Play.Fresh();
			string terms = Play.Lines("wait 3", "click GuestButton", "show");
			// Before the tick, Confirm is shown but cannot be pressed, and clicking it brings no
			// Start button.
			Assert.Contains("[TOSConfirmButton] (not pressable)", terms);
			Assert.DoesNotContain("[StartButton]", Play.Lines("click TOSConfirmButton", "show"));
			string after = Play.Lines("click TOSCheckbox", "click TOSConfirmButton", "show");
			Assert.Contains("[StartButton]", after);
			Assert.Contains("[Stage2Button]", after);
		}

		[Fact]
		public void ALearningAppLogInThatIsRefusedShowsTheNoConnectionNote()
		{
			Play.Fresh();
			Assert.Contains("[CloseNoConnectionNote]", Play.Lines("wait 3", "click LAPLoginButton", "show"));
			Play.Lines("click CloseNoConnectionNote");
			string ok = Play.Lines("type ClassId c1", "type StudentId s1", "click LAPLoginButton", "wait 1", "show");
			Assert.Contains("Success!", ok);
			Assert.Contains("[TOSCheckbox]", ok);
		}

		[Fact]
		public void HoldingBypassForTwoSecondsLogsIn()
		{
			Play.Fresh();
			// Two presses short of two seconds each don't add up; one held from the menu's first frame does.
			Assert.DoesNotContain("Login Bypass successful!", Play.Lines("wait 3", "hold BypassButton 1", "hold BypassButton 1.5", "show"));
			// A fresh run again, so this hold starts from the menu's first frame, as the note
			// above requires.
			Play.Fresh();
			string held = Play.Lines("wait 3", "hold BypassButton 2.1", "show");
			Assert.Contains("Login Bypass successful!", held);
			Assert.Contains("[TOSCheckbox]", held);
		}
	}
}
