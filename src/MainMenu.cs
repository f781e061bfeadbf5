/*
 * Runs the main menu. Start applies the saved sound setting and schedules the button entrance
 * animations in half-second steps; the buttons open store pages, toggle sound or quit. The "Sound"
 * pref holds 0 for audible and 1 for muted. Start and both toggles keep AudioListener.volume and
 * the two sound buttons in step with that value. PlayButton shows the loading screen and starts a
 * four-second coroutine, which shows the interstitial loaded in Awake and then switches the active
 * script objects and panels to vehicle selection.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	private Camera mainCamera;
	public GameObject soundOnButton;
	public GameObject soundOffButton;
	public GameObject exitDialog;
	public AudioClip click;
	public GameObject Loading;
	public GameObject SplashUI;
	public GameObject Splashscriptcontroller;
    public GameObject mainMenuPanel;
	public GameObject vehicleSelectionPanel;
	public GameObject mainMenuScript;
	public GameObject levelSelectionScript;
	public GameObject vehicleSelectionScript;
	public GameObject[] MainMenuButtons;
    public GameObject freecash;

    void Awake(){
		mainCamera = Camera.main;
		// Loads the interstitial that the wait coroutine later shows.
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	// Use this for initialization
	void Start ()
	{
		GoogleAnalytics.instance.LogScreen("MainMenu");

        freecash.SetActive(false);
        SplashUI.SetActive (false);
        Splashscriptcontroller.SetActive (true);
		// Only 0 and 1 are handled; any other stored value leaves the volume and both buttons as
		// they are.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			AudioListener.volume = 1;
			soundOnButton.SetActive (true);
			soundOffButton.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			AudioListener.volume = 0;
			soundOffButton.SetActive (true);
			soundOnButton.SetActive (false);
		}

		if (Application.platform == RuntimePlatform.Android) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		// The animations run from 0.5 s to 3.5 s: logo first, then play, more games, rate and
		// sound. MainMenuButtons needs at least five entries, since index 4 takes the Logo clip.
		Invoke ("Logoanimation", 0.5f);
		Invoke ("PlayButtonanimation", 2f);
		Invoke ("MoreGamebuttonanimation", 2.5f);
		Invoke ("RaeteusButtonanimation", 3f);
		Invoke ("SoundButtonanimation", 3.5f);
	}
	
	void playClickSound ()
	{
		AudioSource.PlayClipAtPoint (click, mainCamera.transform.position);
	}

	public void TurnSoundon ()
	{
        // Stores 1, which Start reads as muted, and sets volume 0 to match.
        PlayerPrefs.SetInt ("Sound", 1);
			
        AudioListener.volume = 0;
        soundOffButton.SetActive (true);
        soundOnButton.SetActive (false);
		playClickSound ();
    }
	
	public void TurnSoundOff ()
	{
        PlayerPrefs.SetInt ("Sound", 0);
		
        // The volume is restored before the click sound plays.
        AudioListener.volume = 1;
        soundOffButton.SetActive (false);
        soundOnButton.SetActive (true);
		
		playClickSound ();
	}

	public void ShowSplash(){
		mainMenuPanel.SetActive (true);
	}

	public void faceBookButton(){
            Application.OpenURL("https://www.facebook.com/exampledinogames");
			}
	
	void Update ()
	{
		// GetKey is true on every frame the key is held, so the dialog is activated again on each
		// of those frames.
		if (Input.GetKey (KeyCode.Escape)) {
			exitDialog.SetActive (true);
		}
	}

	public void ExitDialogYesButton ()
	{
		playClickSound ();
		// Both branches call Application.Quit, so the outcome is the same on every platform.
		if (Application.platform == RuntimePlatform.Android) {
			Application.Quit ();
		} else
    {
        Application.Quit();
    }
    }
	
	public void ExitDialogNoButton ()
	{
		playClickSound ();
		exitDialog.SetActive (false);
	}
	
	public void RateUsButton ()
	{
		playClickSound ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.dinoracing");
	}
	
	public void PlayButton ()
	{
		Loading.SetActive (true);
		playClickSound ();
		StartCoroutine (wait ());
    }
	
	public void MoreAppsButton ()
	{
		playClickSound ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=JalbeRex");
	}
	
	public void FeedbackButton ()
	{
		Application.OpenURL ("market://details?id=com.example.dinoracing");
	}
	
	IEnumerator wait ()
	{
		// WaitForSeconds uses scaled time, so the switch happens only while Time.timeScale is
		// above zero.
		yield return new WaitForSeconds (4);
        AdmobAd.Instance().ShowInterstitialAd();
		mainMenuScript.SetActive (false);
		vehicleSelectionScript.SetActive (true);
		levelSelectionScript.SetActive (false);
		mainMenuPanel.SetActive (false);
		vehicleSelectionPanel.SetActive (true);
		freecash.SetActive (true);
		Loading.SetActive (false);
		AdsHandler.Instance.LoadAd();//preload new unity ad.
		StopCoroutine("wait");
    }

	void PlayButtonanimation(){
		MainMenuButtons [0].GetComponent<Animation> ().Play ("PlayButton");
	}

	void MoreGamebuttonanimation(){
		MainMenuButtons [1].GetComponent<Animation> ().Play ("MG");
	}

	void RaeteusButtonanimation(){
		MainMenuButtons [2].GetComponent<Animation> ().Play ("Rateus");
	}

	void SoundButtonanimation(){
		MainMenuButtons [3].GetComponent<Animation> ().Play ("soundon");
		// The Animator on element 4 is switched on only here, after its Logo clip started at 0.5
		// s.
		MainMenuButtons [4].GetComponent<Animator> ().enabled = true;
	}
	
	void Logoanimation(){
		MainMenuButtons [4].GetComponent<Animation> ().Play ("Logo");
	}
}
