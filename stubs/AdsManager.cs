// Stand-in for the ad services' manager: each call only records the request (the host prints it)
// and shows nothing. See README.md.
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdsManager {
	public static readonly AdsManager Instance = new AdsManager ();

	void Ask ([CallerMemberName] string ad = null) { Engine.events.Add ("ad " + ad); }

	public void nativeaddmediumtopright () { Ask (); }
	public void nativeaddsmallbuttomright () { Ask (); }
	public void Nativeamediumdestroy () { Ask (); }
	public void NativeaSmalldestroy () { Ask (); }
	public void ShowInterstitial () { Ask (); }
	public void ShowAppLovin () { Ask (); }
	public void ShowApplovinStartapp () { Ask (); }
	public void ShowHeyzappAmobStartapp () { Ask (); }
	public void ShowUnityHeyzappapplovinStartappadmob () { Ask (); }
}
