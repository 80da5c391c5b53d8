using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays the game through the host, as a player would from the start command.
static class Play {
	// Runs the commands; returns all they printed.
	public static string Run (this Host host, params string[] commands) {
		return string.Join ("\n", commands.Select (host.Do));
	}

	// A level with the help screen closed, from the menu: two players Ann and Bob, or Ann alone.
	public static Host Level (bool single) {
		var host = new Host ();
		host.Run ("gameplay");
		if (single) host.Run ("singleplayer", "type yourname Ann", "nextsingle");
		else host.Run ("multiplayer", "type name1 Ann", "type name2 Bob", "next");
		host.Run ("touchh", "openlevel2", "wait 2.1", "tap 640 400");
		return host;
	}

	// One turn: the throw (none for the computer's), the badge and both score screens, until play
	// is allowed again.
	public static string Turn (this Host host, string swipe = "wait 0") {
		return host.Run (swipe, "wait 7", "tap 640 400", "wait 1.5", "tap 640 400", "wait 1.5");
	}

	public const string Straight = "swipe 640 100 640 500", Left = "swipe 640 100 580 500", Right = "swipe 640 100 700 500";

	// The ball that has gone farthest down the lane.
	public static GameObject Thrown () {
		return Engine.Active ().Where (o => o.name == "ball_pre").OrderBy (o => o.transform.position.z).Last ();
	}
}
