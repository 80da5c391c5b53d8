/*
 * Drives a bowling level through the host's text commands and checks both what it prints and the
 * scene objects Engine holds afterwards. Most tests start from Play.Level, which sets up Ann and
 * Bob or Ann alone with the help screen closed. They then send swipes, waits and taps and assert
 * on sounds, badges, score lines and the positions of balls and pins. The wait lengths matter:
 * they let the throw, the badge and both score screens pass in order before the next command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	[Fact]
	public void SwipeThrowsKnocksPinsAndTheTurnPasses () {
		var host = Play.Level (false);
		Assert.Contains ("sound ballrun", host.Do (Play.Straight));
		// The ball needs about five seconds to reach the pins and be scored.
		var shown = host.Run ("wait 3", "wait 2");
		Assert.Contains ("sound hitss", shown);
		Assert.Contains ("[pc6]", shown);
		shown = host.Do ("wait 2");
		Assert.Contains ("\"Ann\" \"Bob\" \"0\" \"0\" \"0\" \"6\" \"0\" \"6\"", shown);
		// A tap right away does not leave the score screen; only after another 1.5 seconds does a
		// tap bring the second score screen.
		Assert.DoesNotContain ("[dark]", host.Do ("tap 640 400"));
		Assert.Contains ("[score_bg_left_wari] [score_bg_rite]", host.Run ("wait 1.5", "tap 640 400"));
	}

	[Fact]
	public void SwipesOutsideTheLimitsThrowNothing () {
		var host = Play.Level (false);
		// The last swipe argument decides the throw: 5 and 25 are refused, as is an upward swipe,
		// while 6 throws in two-player play.
		Assert.DoesNotContain ("ballrun", host.Run ("swipe 640 100 640 500 5", "swipe 640 100 640 500 25", "swipe 640 500 640 100"));
		Assert.Contains ("ballrun", host.Do ("swipe 640 100 640 500 6"));

		// After the computer's turn in single play, 6 is refused and 7 throws, so the accepted
		// range differs from two-player play.
		host = Play.Level (true);
		host.Turn ();
		Assert.DoesNotContain ("ballrun", host.Do ("swipe 640 100 640 500 6"));
		Assert.Contains ("ballrun", host.Do ("swipe 640 100 640 500 7"));
	}

	[Fact]
	public void CurvedSwipesBendTheBall () {
		// A fresh level for each swipe makes all three throws start alike; the x read 1.5 seconds
		// later is compared.
		float end (string swipe) {
			var host = Play.Level (false);
			host.Run (swipe, "wait 1.5");
			return Play.Thrown ().transform.position.x;
		}
		var straight = end (Play.Straight);
		Assert.InRange (end (Play.Right), straight + 15, straight + 60);
		Assert.InRange (end (Play.Left), straight - 60, straight - 15);
	}

	[Fact]
	public void TheComputerThrowsOnItsTurnOnly () {
		var host = new Host ();
		// Uses the single-player menu path without closing the help screen, so the computer owns
		// the first turn.
		host.Run ("gameplay", "singleplayer", "type yourname Ann", "nextsingle", "touchh", "openlevel2");
		Assert.Contains ("ballrun", host.Do ("wait 2.05"));
		Assert.InRange (Play.Thrown ().GetComponent<Rigidbody> ().velocity.x, -21.4f, 21.4f);
		// A swipe during the computer's turn is ignored.
		Assert.DoesNotContain ("ballrun", host.Run ("tap 640 400", Play.Straight));
		Assert.DoesNotContain ("ballrun", host.Run ("wait 7", "tap 640 400", "wait 1.5", "tap 640 400", "wait 1.5"));
		Assert.Contains ("ballrun", host.Do (Play.Straight));
	}

	[Fact]
	public void TurnsAlternateWithANewRackAndTheMachineMoves () {
		var host = Play.Level (false);
		// Counted before play so the copies spawned by the two turns can be checked.
		var balls = Engine.roots.Count (o => o.name == "ball_pre");
		var shown = host.Turn (Play.Straight);
		Assert.EndsWith ("[score_bg_left_wari] [score_bg_rite] \"Ann\" \"Bob\" \"0\" \"6\" [frame_bg] \"FRAME : 1\"", shown.Split ('\n')[^2]);
		Assert.Equal ((-803.2f, -1285f), (Play.Thrown ().transform.position.x, Play.Thrown ().transform.position.z));
		host.Run (Play.Straight, "wait 7", "tap 640 400", "wait 1.5", "tap 640 400");
		// During the second turn the machine stands at a height of 80 to 150.
		Assert.InRange (host.Find ("machine1").transform.position.y, 80, 150);
		Assert.Contains ("\"FRAME : 2\"", host.Do ("wait 1.5"));
		Assert.Equal (balls + 3, Engine.roots.Count (o => o.name == "ball_pre"));
		// Only a full rack of ten pins is active, not counting the pin prefab.
		Assert.Equal (10, Engine.Active ().Count (o => o.name.StartsWith ("pin") && o.name != "pin_pre"));
	}

	[Fact]
	public void NoPinStandingShowsTheStrikeBadge () {
		var host = Play.Level (false);
		host.Run (Play.Straight, "wait 1.5");
		// The newest pin_pre root holds the rack in play; its ten pins are moved aside and stopped
		// so none counts as standing.
		var rack = Engine.roots.Last (o => o.name == "pin_pre").transform;
		for (var i = 0; i < 10; i++) {
			rack.GetChild (i).position = rack.GetChild (i).position + new Vector3 (300, 0, 0);
			rack.GetChild (i).GetComponent<Rigidbody> ().velocity = Vector3.zero;
		}
		Assert.Contains ("[strike]", host.Do ("wait 1"));
		Assert.Contains ("\"Bob\" \"0\" \"0\" \"0\" \"10\"", host.Do ("wait 2.5"));
	}
}
