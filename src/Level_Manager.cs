/*
 * Handles menus, pausing and scene loads, keeping level progress in PlayerPrefs. Pause and Resume
 * show or hide a panel and freeze or restore time. Each scene load shows the loading object first.
 */
using UnityEngine;

public class Level_Manager : MonoBehaviour {
	public GameObject exit_dialoude, loading, pause_panel;
	void Start () {
	// Restores normal time, because Pause may have left it at zero before a scene change.
	Time.timeScale=1;

       
        if (Application.loadedLevelName == "Level20" && PlayerPrefs.GetInt("next") == 0)
        {
            PlayerPrefs.SetInt("next", 1);
        }
	}
	
	public void Pause()
	{
		pause_panel.gameObject.SetActive(true);
		Time.timeScale=0f;
		
	}
	public void Resume()
	{
		pause_panel.gameObject.SetActive(false);
		Time.timeScale=1;
		
	}
	public void More_Games()
	{
		

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");

	}
	public void Play()
	{
		loading.gameObject.SetActive(true);
		Application.LoadLevel ("Level Selection");
	}
	public void Main_Yes()
    {
         print("Quit");
		Application.Quit();
	}
	public void Main_no()
	{
		exit_dialoude.gameObject.SetActive(false);
	}
	public void Menu()
	{
		loading.gameObject.SetActive(true);
		Application.LoadLevel ("MainMenu");

	}
	public void Restart()
	{
		loading.gameObject.SetActive(true);
       
		Application.LoadLevel (Application.loadedLevel);

	}

    public void Next()
    {
        loading.gameObject.SetActive(true);
        // Example: a stored Level of 3 becomes 4 and scene "Level4" loads. A missing key reads as
        // 0, which gives "Level1".
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));

    }

	void Update(){
		if (Application.loadedLevelName=="MainMenu") { 
			// Escape opens the exit dialog only in the main menu. Main_Yes then quits and Main_no
			// closes it.
			if(Input.GetKey(KeyCode.Escape)){
			
				exit_dialoude.gameObject.SetActive(true);
				
			}
		}
	}

    public void Restart_GameOver()
    {
        loading.gameObject.SetActive(true);
        // Reloads the stored level number rather than the current scene, unlike Restart.
        Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));
        
    }
}
