/*
 * Runs a main menu as a set of panels (home hud, player mode, one- and two-player name entry,
 * control mode, club selection, quit) that handlers switch with SetActive. Static flags aimode,
 * ispractice, istilt and ismachine carry the chosen setup into the scene that gets loaded. The
 * toggle buttons write the PlayerPrefs keys "music" and "sound" (0 means on, 1 means off). Update
 * reads them every frame and syncs the audio sources and the on/off buttons. A stored "Adds" value
 * of 1 suppresses the ad calls, and level buttons show a loading panel before loading the scene 2
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuscript : MonoBehaviour {

	public Button btn;

	public AudioSource musicaud;
	public AudioSource soundaud;
	public AudioClip clicksound;

	/// <summary>
	/// Static, so these values outlive the menu scene. Only openlevel1 sets ismachine, and nothing
	/// here clears it.
	/// </summary>
	public static bool aimode,ispractice,ismachine;

	/// <summary>
	/// Read by the level's regen; nothing sets them.
	/// </summary>
	public static bool spare,strike;

	public GameObject hud,playermode,nameselection1,nameselection2,controlmode,clubselection,Quit;

	public InputField name1,name2,yourname;

	public GameObject nextbtn,yournextbtn;

	public static bool istilt;

	public GameObject Loading;

	public GameObject soundonbtn,soundoffbtn,musiconbtn,musicoffbtn;

	public GameObject ads;

	/// <summary>
	/// Used only by removeAdds, which asks it to purchase the "removeads" product.
	/// </summary>
	[SerializeField]
    private InappPurchases inapp;
	public GameObject _removeAdds;

	// Use this for initialization
	void Start () {

		AdsManager.Instance.nativeaddmediumtopright ();
		AdsManager.Instance.nativeaddsmallbuttomright ();

		// A missing key reads as 0, so the remove-ads button is hidden only after a 1 has been
		// stored.
		if (PlayerPrefs.GetInt ("Adds", 0) == 1) {
			_removeAdds.SetActive (false);
		}

		// Invoke runs on scaled time, so a timeScale left at 0 by an earlier scene would stall the
		// delayed level loads.
		Time.timeScale = 1;

		// Each time the menu starts, practice and tilt are cleared. aimode is not cleared, because
		// singleplayer, multiplayer and practice set it before it is read.
		ispractice = false;
		istilt = false;

		// Fills the fields with the last saved names. A key that was never saved gives an empty
		// field.
		name1.text = PlayerPrefs.GetString ("playername");
		name2.text = PlayerPrefs.GetString ("opponentname");

		yourname.text = PlayerPrefs.GetString ("yourname");

		nextbtn.SetActive (false);

		hud.SetActive (true);
		playermode.SetActive (false);
		nameselection2.SetActive (false);
		nameselection1.SetActive (false);
		controlmode.SetActive (false);
		clubselection.SetActive (false);

	}

	// Update is called once per frame
	void Update () {

		// A missing key reads as 0, so music is on by default. A stored value other than 0 or 1
		// matches neither branch and leaves the current state as it is.
		if (PlayerPrefs.GetInt ("music") == 0) {
			musicaud.GetComponent<AudioSource>().enabled=true;

			musiconbtn.SetActive (true);
			musicoffbtn.SetActive(false);

		}

		if (PlayerPrefs.GetInt ("music") == 1) {
			musicaud.GetComponent<AudioSource> ().enabled = false;

			musiconbtn.SetActive (false);
			musicoffbtn.SetActive(true);

		}




		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.GetComponent<AudioSource> ().enabled = true;
			soundoffbtn.SetActive (false);
			soundonbtn.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("sound") == 1) {
			soundaud.GetComponent<AudioSource> ().enabled = false;
			soundonbtn.SetActive (false);
			soundoffbtn.SetActive (true);
		}


		// Length > 1 needs at least two characters. "Al" and "Bo" show the button, while "A" with
		// "Bo" keeps it hidden.
		if (name1.text.Length > 1 && name2.text.Length > 1) {
			nextbtn.SetActive (true);
		} else {
			nextbtn.SetActive (false);
		}

		if (yourname.text.Length > 1) {
			yournextbtn.SetActive (true);
		} else {
			yournextbtn.SetActive (false);
		}


		// Escape swaps only between the home hud and the quit panel. While any other panel is open
		// the key does nothing.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (hud.activeSelf) {
				hud.SetActive (false);
				Quit.SetActive (true);
				if (PlayerPrefs.GetInt ("Adds", 0) == 0) {
					AdsManager.Instance.ShowAppLovin ();
				}
			} else if (Quit.activeSelf) {
				hud.SetActive (true);
				Quit.SetActive (false);
			}
		}

	}
	public void removeAdds()
    {
        inapp.Purchase("removeads");
    }

	/// <summary>
	/// buttonName is compared with fixed strings, and a name that matches none of them does
	/// nothing.
	/// </summary>
	public void Buttons(string buttonName)
    {
			if (buttonName == "rateus") {
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.gameone");
			}

			if (buttonName == "Add11") {

					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.gametwo");

			}
			if (buttonName == "Add22") {

					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.gamethree");
			}



			if (buttonName == "yes") {

				Application.Quit ();
			}

			if (buttonName == "no") {
				hud.SetActive (true);
				Quit.SetActive (false);
				
			}



		
	}

	/// <summary>
	/// Every click sound in this class plays only while "sound" is 0. Clearing ispractice here
	/// makes the control-mode choice lead on to club selection.
	/// </summary>
	public void gameplay(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		ispractice = false;

		hud.SetActive (false);
		playermode.SetActive (true);
	}


	public void singleplayer(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		aimode = true;

		playermode.SetActive (false);
		nameselection1.SetActive (true);

		if (PlayerPrefs.GetInt ("Adds", 0) == 0) {
			AdsManager.Instance.ShowInterstitial ();
		}
	}


	public void multiplayer(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		aimode = false;

		playermode.SetActive (false);
		nameselection2.SetActive (true);

		if (PlayerPrefs.GetInt ("Adds", 0) == 0) {
			AdsManager.Instance.ShowInterstitial ();
		}
	}


	public void gamemodeback(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		playermode.SetActive (false);
		hud.SetActive (true);
	}


	/// <summary>
	/// Saves both typed names for the two-player game, then moves from name entry to control mode.
	/// </summary>
	public void next(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		PlayerPrefs.SetString ("playername",name1.text);
		PlayerPrefs.SetString ("opponentname",name2.text);

		controlmode.SetActive (true);
		nameselection2.SetActive (false);

	
	}

	public void nameback(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		nameselection2.SetActive (false);
		playermode.SetActive (true);
	}


	/// <summary>
	/// In practice the choice loads build index 2 straight away. Otherwise it continues to club
	/// selection. istilt is set in both branches.
	/// </summary>
	public void tiltt(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}

		if (ispractice) {
			istilt = true;
			Application.LoadLevel (2);
		} else {
			istilt = true;

			controlmode.SetActive (false);
			clubselection.SetActive (true);
		}

	}


	public void touchh(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}

		if (ispractice) { 
			istilt = false;
			Application.LoadLevel (2);
		} else {
			istilt = false;
			
			controlmode.SetActive (false);
			clubselection.SetActive (true);
		}



	
	}

	/// <summary>
	/// The ad is requested before the click sound plays. Where this goes depends on the flags:
	/// practice (aimode false, ispractice true) returns to the hud, two-player returns to
	/// nameselection2, and single-player returns to nameselection1. aimode and ispractice both true
	/// opens no panel.
	/// </summary>
	public void controlmodeback(){
		if (PlayerPrefs.GetInt ("Adds", 0) == 0) {
			AdsManager.Instance.ShowApplovinStartapp ();
		}
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		

	
		if (!aimode && ispractice) {
			controlmode.SetActive (false);
			hud.SetActive (true);
		}

		controlmode.SetActive (false);
		if (!aimode && !ispractice) {
			nameselection2.SetActive (true);

		}

		if (aimode && !ispractice) {
			nameselection1.SetActive (true);

		}


		
	}



	/// <summary>
	/// The single-player path saves the typed name and a fixed opponent name under the same keys
	/// that next uses.
	/// </summary>
	public void nextsingle(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}

		PlayerPrefs.SetString ("playername",yourname.text);
		PlayerPrefs.SetString ("opponentname","Torres");

		controlmode.SetActive (true);
		nameselection1.SetActive (false);


	}

	public void singlenameback(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		nameselection1.SetActive (false);
		playermode.SetActive (true);
	}






	/// <summary>
	/// Invoke finds the method by its string name, so renaming Lopenlevel1 would quietly stop the
	/// load. Unlike the other three levels, this one also sets ismachine.
	/// </summary>
	public void openlevel1(){
		Loading.SetActive (true);
		ismachine = true;

		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}

		if (PlayerPrefs.GetInt ("Adds", 0) == 0) {
			AdsManager.Instance.ShowInterstitial ();
		}
	
	
	
		Invoke ("Lopenlevel1", 2f);
	}

	public void openlevel2(){
		Loading.SetActive (true);

		if (PlayerPrefs.GetInt ("Adds", 0) == 0) {
			AdsManager.Instance.ShowInterstitial ();
		}

		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
	
		Invoke ("Lopenlevel2", 2f);
	}

	public void openlevel3(){
		Loading.SetActive (true);

		if (PlayerPrefs.GetInt ("Adds", 0) == 0) {
			AdsManager.Instance.ShowInterstitial ();
		}

		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
	
		Invoke ("Lopenlevel3", 2f);
	}

	public void openlevel4(){
		Loading.SetActive (true);

		if (PlayerPrefs.GetInt ("Adds", 0) == 0) {
			AdsManager.Instance.ShowInterstitial ();
		}

		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
	
		Invoke ("Lopenlevel4", 2f);
	}




	/// <summary>
	/// Loads the scene by name, so a scene named "level1" has to be in the build.
	/// </summary>
	public void Lopenlevel1(){
		Application.LoadLevel ("level1");
	}

	public void Lopenlevel2(){
		Application.LoadLevel ("level2");
	}

	public void Lopenlevel3(){
		Application.LoadLevel ("level3");
	}

	public void Lopenlevel4(){
		Application.LoadLevel ("level4");
	}




	/// <summary>
	/// These setters only write the preference. Update applies the change to audio and buttons on
	/// the next frame.
	/// </summary>
	public void musicon(){
		PlayerPrefs.SetInt ("music",0);

	}


	public void musicoff(){
		PlayerPrefs.SetInt ("music",1);

	}


	public void soundon(){
		
		PlayerPrefs.SetInt ("sound",0);

	}


	public void soundoff(){
		PlayerPrefs.SetInt ("sound",1);
	
	}


	/// <summary>
	/// Checks the panels in order and resets them all back to the hud. When none of the checked
	/// panels is active, nothing changes.
	/// </summary>
	public void homebtn(){
		if (nameselection1.activeSelf || nameselection2.activeSelf) {
			nameselection1.SetActive (false);
			nameselection2.SetActive (false);
			playermode.SetActive (false);
			hud.SetActive (true);

		} else if (controlmode.activeSelf) {
			controlmode.SetActive (false);
			nameselection1.SetActive (false);
			nameselection2.SetActive (false);
			playermode.SetActive (false);
			hud.SetActive (true);

		} else if (clubselection.activeSelf) {
			clubselection.SetActive (false);
			controlmode.SetActive (false);
			nameselection1.SetActive (false);
			nameselection2.SetActive (false);
			playermode.SetActive (false);
			hud.SetActive (true);

		}
	}


	/// <summary>
	/// Steps back one panel and keeps the istilt value that was already chosen.
	/// </summary>
	public void clubback(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		clubselection.SetActive (false);
		controlmode.SetActive (true);

	}




	/// <summary>
	/// Practice skips player-mode and name selection and goes straight to control mode, which tiltt
	/// and touchh then send to build index 2.
	/// </summary>
	public void practice()
	{
		if (PlayerPrefs.GetInt ("sound") == 0) {
			soundaud.PlayOneShot (clicksound);
		}
		aimode = false;

		ispractice = true;


		hud.SetActive (false);

		controlmode.SetActive (true);


	}



}
