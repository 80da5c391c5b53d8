/*
 * Checks the menu scene by sending button names and keys to the host and reading back the printed
 * screen, names, sounds, ads, scene loads and purchases. Several tests also read PlayerPrefs and
 * menuscript's static flags aimode, istilt and ismachine to see what the menu stored for the
 * level. This state is shared between tests, so each test builds a new Host, and parallel runs are
 * disabled for the assembly.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void OpeningShowsTheHudWithSavedNamesAndAsksForNativeAds () {
		var host = new Host ();
		PlayerPrefs.SetString ("playername", "Ann");
		PlayerPrefs.SetString ("yourname", "Al");
		// While Adds is unset, the opening prints _removeAdds.
		Assert.Contains ("_removeAdds", host.Do ("wait 0"));
		// With Adds at 1 and scene 0 reloaded, the hud shows name1 from playername and yourname
		// from yourname, and it still asks for two native ads.
		PlayerPrefs.SetInt ("Adds", 1);
		Application.LoadLevel (0);
		var shown = host.Do ("wait 0.02");
		Assert.StartsWith ("screen: hud ads soundonbtn musiconbtn\nnames: name1=\"Ann\" name2=\"\" yourname=\"Al\"", shown);
		Assert.Contains ("ad nativeaddmediumtopright; ad nativeaddsmallbuttomright", shown);
	}

	[Fact]
	public void MusicAndSoundSwitchTheirSourceAndButtons () {
		var host = new Host ();
		Assert.Contains ("musicoffbtn", host.Do ("musicoff"));
		Assert.False (host.Find ("musicaud").GetComponent<AudioSource> ().enabled);
		Assert.Contains ("musiconbtn", host.Do ("musicon"));
		Assert.True (host.Find ("musicaud").GetComponent<AudioSource> ().enabled);
		Assert.Contains ("soundoffbtn", host.Do ("soundoff"));
		// With sound off, pressing gameplay plays no click; turning sound back on restores it.
		Assert.DoesNotContain ("clicksound", host.Do ("gameplay"));
		host.Do ("soundon");
		Assert.Contains ("sound clicksound", host.Do ("gamemodeback"));
	}

	[Fact]
	public void SinglePlayerNeedsANameOfTwoAndPlaysTorres () {
		var host = new Host ();
		Assert.StartsWith ("screen: playermode\n", host.Do ("gameplay"));
		Assert.Contains ("ad ShowInterstitial", host.Do ("singleplayer"));
		// A one-letter name keeps the next button hidden, and two letters show it.
		Assert.DoesNotContain ("yournextbtn", host.Do ("type yourname A"));
		Assert.Contains ("yournextbtn", host.Do ("type yourname Al"));
		Assert.StartsWith ("screen: controlmode\n", host.Do ("nextsingle"));
		// Single play stores the typed name, sets Torres as the opponent and sets aimode for the
		// level.
		Assert.Equal ("Al", PlayerPrefs.GetString ("playername"));
		Assert.Equal ("Torres", PlayerPrefs.GetString ("opponentname"));
		Assert.True (menuscript.aimode);
	}

	[Fact]
	public void TwoPlayersNeedBothNames () {
		var host = new Host ();
		host.Run ("gameplay", "multiplayer", "type name1 Ann");
		// The second name follows the same two-letter rule before next appears.
		Assert.DoesNotContain ("nextbtn", host.Do ("type name2 B"));
		Assert.Contains ("nextbtn", host.Do ("type name2 Bob"));
		Assert.StartsWith ("screen: controlmode\n", host.Do ("next"));
		Assert.Equal ("Bob", PlayerPrefs.GetString ("opponentname"));
		Assert.False (menuscript.aimode);
	}

	[Fact]
	public void PracticeLoadsLevel2WherePlayersHaveNumbers () {
		var host = new Host ();
		Assert.StartsWith ("screen: controlmode\n", host.Do ("practice"));
		// Practice skips name and club selection, so tilt loads level2 at once.
		Assert.Contains ("scene level2", host.Do ("tiltt"));
		Assert.Contains ("\"Player 1\" \"Player 2\"", host.Do ("wait 0.1"));
	}

	[Fact]
	public void ControlModeStoresTiltAndOpensClubSelection () {
		var host = new Host ();
		host.Run ("gameplay", "singleplayer", "type yourname Al", "nextsingle");
		Assert.StartsWith ("screen: clubselection\n", host.Do ("tiltt"));
		// tiltt sets istilt and touchh clears it, so the last control choice wins.
		Assert.True (menuscript.istilt);
		host.Run ("clubback", "touchh");
		Assert.False (menuscript.istilt);
	}

	[Fact]
	public void ClubSelectionLoadsItsLevelTwoSecondsLater () {
		var host = new Host ();
		// Cleared first so the check below shows that openlevel1 sets it.
		menuscript.ismachine = false;
		var shown = host.Do ("openlevel1");
		Assert.Contains ("Loading", shown);
		Assert.Contains ("ad ShowInterstitial", shown);
		Assert.True (menuscript.ismachine);
		// The scene loads between 1.9 and 2.05 seconds after the club is picked.
		Assert.DoesNotContain ("scene", host.Do ("wait 1.9"));
		Assert.Contains ("scene level1", host.Do ("wait 0.15"));

		host = new Host ();
		// With Adds at 1 the interstitial is skipped, but the delayed load still happens.
		PlayerPrefs.SetInt ("Adds", 1);
		Assert.DoesNotContain ("ShowInterstitial", host.Do ("openlevel4"));
		Assert.Contains ("scene level4", host.Do ("wait 2.05"));
	}

	[Fact]
	public void BackAndHomeButtonsReturnToTheirPanels () {
		var host = new Host ();
		host.Do ("gameplay");
		Assert.StartsWith ("screen: hud", host.Do ("gamemodeback"));
		host.Run ("gameplay", "singleplayer");
		Assert.StartsWith ("screen: playermode\n", host.Do ("singlenameback"));
		host.Do ("multiplayer");
		Assert.StartsWith ("screen: playermode\n", host.Do ("nameback"));
		host.Run ("multiplayer", "type name1 Ann", "type name2 Bob", "next");
		// controlmodeback returns to the name screen of whichever mode led there, and after
		// practice it returns to the hud.
		Assert.StartsWith ("screen: nameselection2", host.Do ("controlmodeback"));
		host.Run ("nameback", "singleplayer", "type yourname Al", "nextsingle");
		Assert.StartsWith ("screen: nameselection1", host.Do ("controlmodeback"));
		host.Run ("nextsingle", "touchh");
		Assert.StartsWith ("screen: controlmode\n", host.Do ("clubback"));
		Assert.StartsWith ("screen: hud", host.Do ("homebtn"));
		host.Do ("practice");
		Assert.StartsWith ("screen: hud", host.Do ("controlmodeback"));
	}

	[Fact]
	public void BackKeyOpensTheQuitPrompt () {
		var host = new Host ();
		// Escape toggles the quit prompt, which shows an ad; no closes it and yes quits.
		var shown = host.Do ("key Escape");
		Assert.StartsWith ("screen: Quit\n", shown);
		Assert.Contains ("ad ShowAppLovin", shown);
		Assert.StartsWith ("screen: hud", host.Do ("key Escape"));
		host.Do ("key Escape");
		Assert.StartsWith ("screen: hud", host.Do ("Buttons no"));
		host.Do ("key Escape");
		Assert.EndsWith ("quit", host.Do ("Buttons yes"));
	}

	[Fact]
	public void RateUsAndOtherGamesOpenTheirStorePages () {
		var host = new Host ();
		// Each button opens its own store page.
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example.gameone", host.Do ("Buttons rateus"));
		Assert.Contains ("id=com.example.gametwo", host.Do ("Buttons Add11"));
		Assert.Contains ("id=com.example.gamethree", host.Do ("Buttons Add22"));
		Assert.DoesNotContain ("happened", host.Do ("Buttons other"));
	}

	[Fact]
	public void RemoveAdsIsNotPaidSoAdsStay () {
		var host = new Host ();
		// The purchase is refused, so Adds stays unset, _removeAdds still shows and interstitials
		// keep playing.
		Assert.Contains ("purchase removeads: not paid", host.Do ("removeAdds"));
		Assert.Contains ("_removeAdds", host.Do ("wait 0"));
		Assert.Contains ("ad ShowInterstitial", host.Run ("gameplay", "singleplayer"));
	}
}
