using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// Starts a fresh game as a player would, with its saved state in a new folder; typed lines go to the host.
	static class Play
	{
		static readonly StringWriter errors = new StringWriter();
		static SimVar Sim => SimManager.selfRef.var;

		// What the game's scripts threw since the fresh start (the engine logs each to standard error).
		public static string Exceptions
		{
			get { return string.Join("\n", errors.ToString().Split('\n').Where(l => l.StartsWith("Exception:"))); }
		}

		public static string Fresh()
		{
			errors.GetStringBuilder().Clear();
			Console.SetError(errors);
			Environment.SetEnvironmentVariable("GAME_PREFS_DIR", Directory.CreateTempSubdirectory("cafe-prefs").FullName);
			ResetStatics();
			return Driver.Start();
		}

		static List<(FieldInfo field, object value)> statics;

		// Each test is a new run of the game: its static state (login, stage, reports shown…) as at the
		// first start, which the engine's reset does not reach.
		static void ResetStatics()
		{
			if (statics == null)
			{
				statics = new List<(FieldInfo, object)>();
				foreach (Type t in typeof(Toolbox).Assembly.GetTypes().Concat(typeof(TGASDK.TGA).Assembly.GetTypes().Where(t => t.Namespace == "TGASDK")))
				{
					if (t.ContainsGenericParameters) continue;
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)));
				}
			}
			foreach ((FieldInfo field, object value) in statics) field.SetValue(null, value is Array a ? a.Clone() : value);
		}

		// Runs the typed lines and returns all that they printed.
		public static string Lines(params string[] lines)
		{
			return string.Join("\n", lines.Select(Driver.Run));
		}

		// Into the game by the given start button, as a guest or as alice, and through the opening as a player plays
		// it: in stage 1 the boards closed, the cafe named, the tutorial gone through; in stage 2 its dialogues closed.
		public static void Opening(string startButton = "StartButton", bool logIn = false)
		{
			IntoGame(startButton, logIn);
			if (Sim._stage == 2) PopUps();
			else Lines("wait 3", "click CloseAllDialougueButton", "wait 1", "type CafeNameInput Bean There", "click InputPanelButton",
				"wait 2", "click InputPanelButton", "wait 4", "click CloseAllDialougueButton", "wait 3", "click CloseAllDialougueButton",
				"wait 2", "click ActionBtn", "click CloseActionPanelButton", "wait 1", "click SummaryBtn", "wait 1", "click FwdBtn",
				"click CloseDetailsButton", "wait 1", "click AchievementPanelBtn", "wait 1", "click CloseAchieveExpandButton", "wait 5");
		}

		// What the lines printed, then what the scripts printed meanwhile (the stand-ins print there); it is
		// handed on to the collected log.
		public static string Printed(params string[] lines)
		{
			TextWriter err = Console.Error, output = Console.Out;
			StringWriter w = new StringWriter();
			Console.SetError(w);
			Console.SetOut(w);
			try { return Lines(lines) + "\n" + w; }
			finally { Console.SetError(err); Console.SetOut(output); err.Write(w.ToString()); }
		}

		// Stage 1: plays the card and lets the quarter run, past a red-flag hint, until its report or the game's end
		// shows; what shows then.
		public static string Report(string card)
		{
			Lines("click ActionBtn", "click " + card + " Card", "click ConfirmActionButton");
			string s = "";
			for (int i = 0; i < 90; i++)
			{
				s = Driver.Show();
				if (s.Contains("[CloseQuarterPanelButton]") || s.Contains("[GameOverQuitButton]")) break;
				Lines(s.Contains("[DialougueOkButton]") ? "click DialougueOkButton" : "wait 1");
			}
			return s;
		}

		// A quarter a card, closing what comes up: in stage 1 a red-flag hint, the report, the year end and the
		// pop-ups, up to the game's end; in stage 2 the pop-ups, dialogues and lessons. Returns all that showed.
		public static string Quarters(params string[] cards)
		{
			StringBuilder seen = new StringBuilder();
			foreach (string card in cards)
			{
				if (Sim._stage == 2) Lines("click ActionBtn", "click " + card + " Card", "click ConfirmActionButton");
				else
				{
					string report = Report(card);
					seen.Append(report).Append('\n');
					if (report.Contains("[GameOverQuitButton]")) break;
					Lines("click CloseQuarterPanelButton", "wait 6", "click CloseYearSummaryButton", "wait 2", "click LessonButton", "wait 3");
				}
				seen.Append(PopUps());
			}
			return seen.ToString();
		}

		// The pop-ups: achievements completed and revealed, cards disabled and new; in stage 2 its dialogues, lessons
		// and year summary too (in stage 1 those are the quarter's, above, or the test's to close).
		static readonly string[] PopUpButtons = { "AchievementCompletedButton", "AchievementRevealedButton", "DisableCardAckPanelCloseButton",
			"NewCardAckPanelCloseButton" };
		static readonly string[] StageTwoPopUpButtons = PopUpButtons.Concat(new[] { "LessonButton", "IDlogOkButton", "DDlogOkButton",
			"DialougueOkButton", "CloseYearSummaryButton" }).ToArray();

		// Closes each pop-up as it shows until the quarter is over and none is left; returns all that showed.
		public static string PopUps()
		{
			StringBuilder seen = new StringBuilder();
			for (int i = 0; i < 80; i++)
			{
				string s = Lines("wait 2", "show");
				seen.Append(s).Append('\n');
				string b = (Sim._stage == 2 ? StageTwoPopUpButtons : PopUpButtons).FirstOrDefault(p => Regex.IsMatch(s, "^ *\\[" + p + "\\]$", RegexOptions.Multiline));
				if (b != null) Lines("click " + b);
				else if (!Sim._isSimulating) break;
			}
			return seen.ToString();
		}

		// Alice's login, or the given one's, on the menu; what shows then.
		public static string LogIn(string user = "alice", string password = "alice123")
		{
			return Lines("type Username " + user, "type Password " + password, "click LoginButton", "show");
		}

		// From the splash, as a guest or as alice, who accepts the terms, into the game by the given start button.
		public static void IntoGame(string startButton = "StartButton", bool logIn = false)
		{
			Fresh();
			Lines("wait 3");
			if (logIn) LogIn();
			else Lines("click GuestButton");
			Lines("click TOSCheckbox", "click TOSConfirmButton", "click " + startButton, "wait 1");
		}
	}

	// The portal stand-in on a free port of this machine, the game pointed at it.
	sealed class Portal : IDisposable
	{
		readonly Process process;
		public readonly StringWriter Received = new StringWriter();

		public Portal()
		{
			string dll = System.IO.Path.Combine(AppContext.BaseDirectory, "PortalStandIn", "Portal.dll");
			process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" 0") { RedirectStandardOutput = true });
			string first = process.StandardOutput.ReadLine();
			Environment.SetEnvironmentVariable("PORTAL_URL", first.Substring(first.LastIndexOf(' ') + 1));
			new System.Threading.Thread(() =>
			{
				for (string line; (line = process.StandardOutput.ReadLine()) != null;)
					lock (Received) Received.WriteLine(line);
			}) { IsBackground = true }.Start();
		}

		public string Log { get { lock (Received) return Received.ToString(); } }

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("PORTAL_URL", null);
			process.Kill();
			process.WaitForExit();
		}
	}
}
