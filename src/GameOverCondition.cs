/*
 * Shows the time's-up or level-cleared panel according to the stored "cond" value when the scene
 * starts.
 */
using UnityEngine;

public class GameOverCondition : MonoBehaviour {

	public GameObject levelCleared;
	public GameObject timesup;
	void Start () {

		if(PlayerPrefs.GetInt("cond")==1)
		{

			timesup.gameObject.SetActive(true);
		}else if(PlayerPrefs.GetInt("cond")==2)
		{

			levelCleared.gameObject.SetActive(true);

			// Unlocks one more level only when the played level is the highest unlocked one,
			// capped at 15.
			if (PlayerPrefs.GetInt ("Level") == PlayerPrefs.GetInt ("UnlockedLevel") && PlayerPrefs.GetInt ("UnlockedLevel") < 15) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}

			if (PlayerPrefs.GetInt ("Level") == 15) {

				// Hides a nested child three levels deep at level 15 or when "next" is 1; "next"
				// is then reset.
				transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive(false);
			}

			if (PlayerPrefs.GetInt ("next") == 1) {
				transform.GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive(false);
				PlayerPrefs.SetInt ("next", 0);
			}



				

		}
		
	}
	



}
