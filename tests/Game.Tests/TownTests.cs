/*
 * Drives the town screen through Play's scripted clicks, drags, taps, scrolls and waits, then
 * checks Unity state directly: camera position, coin count, the child counts of the Civilians and
 * Cars parents, and the audio source and listener. OffLinks measures how far a walker is from the
 * path graph built by the PathNode links, so walkers can be checked to stay on their routes. Each
 * test ends by asserting that Play recorded no exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Screenshot, web page, panning and coin taps, the living town, music and sounds.
	public class TownTests
	{
		[Fact]
		public void ScreenShotButtonTakesAScreenshot()
		{
			Play.Opening();
			Assert.Contains("[ScreenShotButton]", Play.Lines("click SettingsButton", "show"));
			Assert.Contains("TGA: screenshot taken for Creatubbles", Play.Printed("click ScreenShotButton"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void OpenUrlButtonOpensItsPage()
		{
			Play.Opening();
			Assert.Contains("OpenURL: https://game.learning-portal.example", Play.Printed("click SettingsButton", "click OpenUrlButton"));
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void DragPansTheTownAndATapCollectsACoin()
		{
			Play.Opening();
			Transform cam = Camera.main.transform;
			Play.Lines("drag 216 -108");
			// Unity's Vector3 == compares approximately, so small float error in the panned
			// position still passes.
			Assert.True(cam.position == new Vector3(-2, 1, -10), cam.position.ToString());

			Play.Lines("click ActionBtn", "click Hire Card", "click ConfirmActionButton", "wait 5");
			int coins = CoinManager.selfRef.getCoinCount();
			Assert.True(coins > 0);
			GameObject coin = CoinManager.selfRef.getCoin(0);
			// This tap hits no coin, so the count must stay the same after the wait.
			Play.Lines("tap 100 1000", "wait 1.1");
			Assert.Equal(coins, CoinManager.selfRef.getCoinCount());
			// The first coin that show lists is the first the manager holds.
			Play.Lines("tap " + Regex.Match(Play.Lines("show"), @"\(coin at (\d+ \d+)\)").Groups[1].Value, "wait 1.1");
			Assert.Equal(coins - 1, CoinManager.selfRef.getCoinCount());
			// Unity's overloaded == reports a destroyed object as null, so this confirms the
			// collected coin was destroyed.
			Assert.True(coin == null);

			// Begun on a button, a drag neither pans nor presses it, also while the turn ends and nothing pans.
			Play.Lines("wait 25", "click CloseQuarterPanelButton");
			Vector3 at = cam.position;
			// The drag begins on the objectives button; the objectives panel must not open and the
			// camera must not move.
			Assert.DoesNotContain("[CloseObjectivesButton]", Play.Lines("drag 300 0 ObjectiveMainButton", "show"));
			Assert.True(cam.position == at);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void TheTownLivesWithMusicAndButtonSounds()
		{
			Play.Opening();
			Transform civilians = GameObject.Find("Civilians").transform, cars = GameObject.Find("Cars").transform;
			Assert.Equal(12, civilians.childCount);
			// Any townsperson but the one CIVILIAN_WORLD_EXCLUDE keeps out walks the town, not only the first.
			Assert.Equal("Civilian(Clone) WorkingMale(Clone)", string.Join(" ", civilians.Cast<Transform>().Select(c => c.name).Distinct().OrderBy(n => n)));
			Assert.Equal(6, cars.childCount);
			// The first townsperson's and first car's positions are recorded so the wait below can
			// show they move.
			Vector3 civilian = civilians.GetChild(0).position, car = cars.GetChild(0).position;
			Play.Lines("wait 1");
			Assert.NotEqual(civilian, civilians.GetChild(0).position);
			Assert.NotEqual(car, cars.GetChild(0).position);

			AudioPlayer player = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
			AudioSource source = player.GetComponent<AudioSource>();
			Play.Lines("click SettingsButton");
			// Opening settings plays the button-open clip on the player's own AudioSource.
			Assert.Same(player.audioClips[AudioPlayer.BUTTON_CLICK_OPEN], source.lastPlayed);
			Play.Lines("scroll MusicScrollbar 0.25");
			// The music scrollbar's value becomes the global listener volume unchanged.
			Assert.Equal(0.25f, AudioListener.volume);
			Assert.Equal("", Play.Exceptions);
		}

		// How far p lies from the nearest link between the nodes under the named parent.
		static float OffLinks(string nodes, Vector3 p)
		{
			// If no node under the parent has links, MaxValue is returned and the callers'
			// distance checks fail.
			float best = float.MaxValue;
			foreach (Transform a in GameObject.Find(nodes).transform)
				foreach (GameObject b in a.GetComponent<PathNode>().LINKED_PATHS)
				{
					Vector3 ab = b.transform.position - a.position, ap = p - a.position;
					// The point is projected onto segment a→b in x and y, and t is clamped so
					// points past an end measure to that end. With a=(0,0), b=(4,0) and p=(5,1), t
					// = 20/16 is clamped to 1, giving the nearest point (4,0) at about 1.41.
					float t = Mathf.Clamp01((ap.x * ab.x + ap.y * ab.y) / (ab.x * ab.x + ab.y * ab.y));
					best = Math.Min(best, Vector3.Distance(p, a.position + ab * t));
				}
			return best;
		}

		[Fact]
		public void WalkersKeepToTheLinksAndThoseLeavingAreReplaced()
		{
			Play.IntoGame();
			Transform civilians = GameObject.Find("Civilians").transform, cars = GameObject.Find("Cars").transform;
			Vector3 exit = GameObject.Find("CarExit").transform.position;
			bool carLeft = false;
			// Eighty half-second steps watch the town for 40 seconds. The counts must stay at 12
			// and 6 throughout, so anyone who leaves is replaced by the next check.
			for (int i = 0; i < 80; i++)
			{
				Play.Lines("wait 0.5");
				Assert.Equal(12, civilians.childCount);
				Assert.Equal(6, cars.childCount);
				foreach (Transform c in civilians) Assert.True(OffLinks("CivNodes", c.position) < 0.1f, c.position.ToString());
				foreach (Transform c in cars)
				{
					Assert.True(OffLinks("CarNodes", c.position) < 0.2f, c.position.ToString());
					// On a straight road one way is 0: the animator's facing is -1, 0 or 1, never NaN.
					Assert.DoesNotContain(c.GetComponentInChildren<Animator>().floats.Values, float.IsNaN);
					// A car counts as leaving once it is past x 8.5 and level with the exit; at
					// least one must be seen doing so.
					carLeft |= c.position.x > 8.5f && Mathf.Abs(c.position.y - exit.y) < 0.2f;
				}
			}
			Assert.True(carLeft);
			Assert.Equal("", Play.Exceptions);
		}

		[Fact]
		public void DragsPanTheCameraOnlyWithinItsLimits()
		{
			Play.IntoGame();
			Transform cam = Camera.main.transform;
			Play.Lines("drag 5000 5000");
			// An oversized drag stops at one corner limit, and the opposite drag stops at the
			// other.
			Assert.True(cam.position == new Vector3(-6.88f, -4.82f, -10), cam.position.ToString());
			Play.Lines("drag -9000 -9000");
			Assert.True(cam.position == new Vector3(12.51f, 4.56f, -10), cam.position.ToString());
			Assert.Equal("", Play.Exceptions);
		}
	}
}
