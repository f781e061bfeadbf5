/*
 * Drives the level-selection panel. Each time it is enabled it reads the unlocked-level count from
 * PlayerPrefs, tints that many buttons and resets the chosen level to 1. A level can be picked by
 * button index or by parsed name; either way the number is stored under "Level" and passed to
 * nextButtonFunction. That method loads the GamePlay scene only when the number is within the
 * unlocked count, and otherwise shows the lock dialog. The back button swaps to the
 * vehicle-selection panels after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
	public GameObject[] Levels;
	public int levelNum=1;
	public Button[] levelButton;
	public GameObject backButton;
	public GameObject loading;
	public ScrollRect scroll;

	public int pageNo;
	RaycastHit hit;
	Ray myRay;
	int unlockLevelNum;
	public GameObject lockDialog;
	public GameObject lockDialogOkButton;
	
	public GameObject levelSelectionPanel;
	public GameObject vehicleSelectionPanel;
	public GameObject mainMenuScript;
	public GameObject levelSelectionScript;
	public GameObject vehicleSelectionScript;

    public GameObject freecash;

    void Start ()
	{
	}

	void OnEnable ()
	{
		// GetInt returns 0 for a missing key, so a first run stores 1 and level 1 is always
		// selectable.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		} else {
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		}
		pageNo = 1; // refreshes the levels to the first page on enabling the levels panel
		levelNum = 1;
		unlockLevels(unlockLevelNum);
		setLevelDefault ();
	}
	
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Menu)) {
				PlayerPrefs.SetInt ("unityad", 0);
				return;
			} else if (Input.GetKey (KeyCode.Escape) || Input.GetKey (KeyCode.Home)) {
				PlayerPrefs.SetInt ("unityad", 0);
			}
		}
	}
	
	void buttonUpFunction (RaycastHit mhit)
	{
		for (int i = 0; i < levelButton.Length; i++) {

			if (mhit.collider.gameObject == levelButton [i].gameObject) {
				setLevelDefault();
				// Button index i is level i+1, so the third button in the array is level 3.
				levelNum = i + 1;
				Debug.Log("Level Number " +levelNum + " is Clicked ");
				PlayerPrefs.SetInt("Level", levelNum);
				nextButtonFunction();
			}
		}
		if (mhit.collider.gameObject == lockDialogOkButton.gameObject) {
			lockDialog.SetActive (false);
		}
	}
	
	void nextButtonFunction ()
	{
		Debug.Log("unlocked Level No = " +unlockLevelNum+" LevelNum = "+levelNum);

		// With 3 levels unlocked, level 3 loads and level 4 shows the lock dialog.
		if (unlockLevelNum >= levelNum) {
            loading.SetActive(true);
            Application.LoadLevel("GamePlay");


        } else
			lockDialog.SetActive (true);
	}
	
	void unlockLevels (int num)
	{
		// The loop stops at the button count, so 20 unlocked with 15 buttons tints all 15.
		for (int i = 0; i < num && i < levelButton.Length; i++) {
			levelButton [i].transform.GetComponent <Image> ().color = new Color32 (255, 255, 255, 255);
		}
	}

	void setLevelDefault(){
		// Stores level 1 as the default; callers that pick a level overwrite it afterward, so this
		// must run before their SetInt.
		PlayerPrefs.SetInt("Level", 1);
		for (int i = 0; i < levelButton.Length; i++) {
			levelButton [i].transform.localScale = new Vector3 (1, 1, 1);
		}
	}
	
	public void LoadLevel (string levelName)
	{
		setLevelDefault();//reset the scale of all the level.
		Debug.Log("Level name" +levelName);
		string tempLevelNum;
		
		// Names longer than six characters use their last two characters and shorter ones their
		// last: "Level12" gives 12 and "Level5" gives 5. int.Parse throws if those characters are
		// not digits.
		if (levelName.Length > 6)
		{
			tempLevelNum = string.Empty + levelName[levelName.Length - 2] + levelName[levelName.Length - 1];
		}
		else
			tempLevelNum = string.Empty + levelName[levelName.Length - 1];
		
		levelNum = int.Parse (tempLevelNum);
		Debug.Log("Level Number " +levelNum + " is Clicked ");
		PlayerPrefs.SetInt ("Level", levelNum);
		nextButtonFunction ();
	}

	public void OkButtonClick(){
		lockDialog.SetActive (false);
	}
	
	public void BackButton ()
	{
		loading.SetActive (true);
		StartCoroutine ("WaitforBack");
	}
	
	IEnumerator WaitforBack ()
	{
		// After one second behind the loading screen, the vehicle-selection script and panel
		// replace this one.
		yield return new WaitForSeconds (1f);
		mainMenuScript.SetActive (false);
		vehicleSelectionScript.SetActive (true);
		levelSelectionScript.SetActive (false);
		vehicleSelectionPanel.SetActive (true);
		freecash.SetActive (true);
		levelSelectionPanel.SetActive (false);
		loading.SetActive (false);
		StopCoroutine (WaitforBack ());
	}

	public void unlocklevelbutton()
	{
		// Each call raises the stored count by one and re-tints the buttons from the new value.
		PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
		PlayerPrefs.SetInt("unlockleveladd", 1);

		UnityAdsHelper.ShowAd();

		unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");

		unlockLevels(unlockLevelNum);
	}
}
