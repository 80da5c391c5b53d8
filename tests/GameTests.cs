/*
 * Plays whole games through Host, as a player would, and checks the text it prints: active panels,
 * GUI draws ([texture], "label", <button style>), the camera and events such as scene loads and ad
 * requests. Each test makes its own Host, whose constructor resets prefs and events, so tests
 * don't lean on one another's saved names or flags. Taps are in GUI coordinates on the 1280 by 800
 * screen and land on the buttons the level's GUI draws there.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests {
	[Fact]
	public void ATwoPlayerGameEndsAfterTenFramesWithTheWinner () {
		var host = Play.Level (false);
		// Bob throws first and knocks more, so Ann is behind from frame 1; the turns go on all the same.
		host.Turn (Play.Straight);
		Assert.Contains ("\"FRAME : 2\"", host.Turn (Play.Left));
		string shown = null;
		for (var frame = 2; frame <= 10; frame++) {
			host.Turn (Play.Left);
			shown = host.Turn (Play.Straight);
		}
		Assert.Contains ("\"Ann\" \"Bob\" \"3\" \"0\" \"3\" \"6\" \"0\" \"6\" \"6\" \"0\" \"6\" \"3\" \"0\" \"3\"", shown);
		Assert.Contains ("\"57\" \"33\"", shown);
		// wait 0 runs no frame, so this is the last drawn frame of the tenth turn.
		Assert.Contains ("\"Ann\" \"Bob\" \"57\" \"33\" [frame_bg] \"FRAME : 10\"", host.Do ("wait 0"));
		Assert.Contains ("[gameover] \"Ann WINS\"", host.Do ("wait 1"));
		// Once the game is over, Escape no longer brings up the pause screen.
		Assert.DoesNotContain ("[gamepaused]", host.Do ("key Escape"));
		shown = host.Do ("tap 291 342");
		Assert.Contains ("scene menu", shown);
		Assert.Contains ("names: name1=\"Ann\" name2=\"Bob\"", shown);
	}

	[Fact]
	public void ASinglePlayerGameEndsWithItsPictureAndTheAdsOnce () {
		var host = Play.Level (true);
		for (var frame = 1; frame <= 10; frame++) {
			host.Turn ();
			host.Turn (Play.Straight);
		}
		var shown = host.Run ("wait 1", "wait 1");
		Assert.Matches ("\\[(gamewin|gamelose|gamedraw)\\] <mmenu> <restart>", shown);
		// The ad is asked for only once over both seconds of frames, not once per frame.
		Assert.Single (Regex.Matches (shown, "ShowHeyzappAmobStartapp"));
		// Once the game is over nobody throws again.
		Assert.DoesNotContain ("hitss", shown);
		Assert.Contains ("scene level2", host.Do ("tap 291 442"));
		Assert.Contains ("\"FRAME : 1\"", host.Do ("wait 0.1"));
	}

	[Fact]
	public void StrikesAndSparesEarnTheNextBallsAsBonus () {
		var host = Play.Level (false);
		var controller = host.Script<Controller> ();
		void set (string field, params int[] balls) {
			// Padded to twelve entries, and set by reflection as the fields are private.
			var all = new int[12];
			balls.CopyTo (all, 0);
			typeof (Controller).GetField (field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (controller, all);
		}
		set ("score1", 10, 10, 7);
		set ("score2", 7, 5);
		set ("score22", 3);
		controller.score_calculator ();
		// 27 + 17 + 7 for Ann, 15 + 5 for Bob.
		Assert.Contains ("\"Ann\" \"Bob\" \"51\" \"20\"", host.Do ("wait 0.02"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumed () {
		var host = Play.Level (false);
		var shown = host.Do ("key Escape");
		Assert.Contains ("[gamepaused] <mmenu> <restart> <resume>", shown);
		Assert.Contains ("ad ShowHeyzappAmobStartapp", shown);
		Assert.DoesNotContain ("ballrun", host.Do (Play.Straight));
		Assert.DoesNotContain ("[gamepaused]", host.Do ("tap 261 242"));
		Assert.Contains ("ad ShowUnityHeyzappapplovinStartappadmob", host.Do ("tap 100 200"));
		Assert.DoesNotContain ("[gamepaused]", host.Do ("key Escape"));
		host.Do ("key Escape");
		Assert.Contains ("scene level2", host.Do ("tap 261 452"));
		host.Do ("key Escape");
		Assert.Contains ("scene menu", host.Do ("tap 261 352"));
	}

	[Fact]
	public void HelpShowsOnTheFirstLevelOnly () {
		var host = new Host ();
		Assert.Contains ("[help_bg]", host.Run ("practice", "touchh", "wait 0.1"));
		Assert.DoesNotContain ("[help_bg]", host.Do ("tap 640 400"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ft"));
		// LoadLevel only names the next scene; it loads at the end of the next frame, which the
		// wait below runs.
		Application.LoadLevel (2);
		Assert.DoesNotContain ("[help_bg]", host.Do ("wait 0.1"));
	}

	[Fact]
	public void TheCameraSwitchesAndTheBallBarHidesDuringAThrow () {
		var host = Play.Level (false);
		Assert.Contains ("following", host.Do ("wait 0"));
		Assert.Contains ("moving", host.Do ("changecam"));
		host.Do (Play.Straight);
		// During the throw no canvas object is active, so the screen line is empty.
		Assert.StartsWith ("screen: \n", host.Do ("wait 3"));
		Assert.True (host.Find ("Main Camera").transform.position.z > -1000);
		host.Run ("wait 4", "tap 640 400", "wait 1.5", "tap 640 400");
		Assert.StartsWith ("screen: cambtn changeball\n", host.Do ("wait 1.5"));
		Assert.StartsWith ("screen: cambtn changeball ballselection\n", host.Do ("showballselectiondown"));
	}
}
