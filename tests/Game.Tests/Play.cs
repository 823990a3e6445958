using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// Starts a fresh game as a player would, with its saved state in a new folder; typed lines go to the host.
	static class Play
	{
		static readonly StringWriter errors = new StringWriter();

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

		// The opening as a player plays it: the boards closed, the cafe named, the tutorial gone through.
		public static string Opening()
		{
			return Lines("wait 3", "click CloseAllDialougueButton", "wait 1", "type CafeNameInput Bean There", "click InputPanelButton",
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

		static readonly string[] PopUps = { "AchievementCompletedButton", "AchievementCompletedButton", "AchievementRevealedButton",
			"AchievementRevealedButton", "NewCardAckPanelCloseButton", "NewCardAckPanelCloseButton", "DisableCardAckPanelCloseButton" };

		// A quarter a card, closing what comes up: a red-flag hint, the report, the year end, the pop-ups.
		public static void Quarters(params string[] cards)
		{
			foreach (string card in cards)
			{
				Lines("click ActionBtn", "click " + card + " Card", "click ConfirmActionButton");
				for (int i = 0; i < 90; i++)
				{
					string s = Driver.Show();
					if (s.Contains("[CloseQuarterPanelButton]") || s.Contains("[GameOverQuitButton]")) break;
					Lines(s.Contains("[DialougueOkButton]") ? "click DialougueOkButton" : "wait 1");
				}
				Lines("click CloseQuarterPanelButton", "wait 6", "click CloseYearSummaryButton", "wait 2", "click LessonButton", "wait 3");
				foreach (string b in PopUps) Lines("click " + b, "wait 1");
			}
		}

		// From the splash, as a guest who accepts the terms, into the game by the given start button.
		public static string IntoGame(string startButton = "StartButton")
		{
			Fresh();
			return Lines("wait 3", "click GuestButton", "click TOSCheckbox", "click TOSConfirmButton", "click " + startButton, "wait 1");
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
