/*
 * Runs the HUD for one race in the GamePlay scene. Start merges the last race's earning into the
 * saved total, picks the vehicle from the "Vehicle" pref and places it at the spawn child for the
 * saved level. It shows only that level's parking point, sets the clock from setLevelValues and
 * starts a countdown that enables controls and the tagged opponents. Each frame gameCalculation
 * counts mytime down unless paused, derives the time-bar fraction and earning tier, and on a
 * finish or time-up writes the GameOver, Earning and Time prefs, then calls
 * GameOverFunctionController to show the matching dialog. Restart and next-level buttons reload
 * the scene, so every race starts again from Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SWS
{
    public class HudCameraScript : MonoBehaviour
    {
        public GameObject[] controlonoff;
        public GameObject SkipLevelDialog;
        public Text timeText;
        public GameObject pauseMenu;

        public GameObject skipleveldialoggameover;
        public Text skiptextgameover;
        public GameObject levelcompletedialog;
        public GameObject leveltimeupdialog;
        public GameObject levelfaileddialog;
        public Text earningTxtgameover;
        public Text totalEarningTxtgameover;
        public Text timeTxtgameover;
        public Text PositionTextgameover;
        public GameObject nextbuttongameover;
        public GameObject rateusdialog;
        public GameObject rateusdialognew;
        public int totalEarninggameover;

        public Text gameoverfailedpos;
        public Text gameovertimeuppos;
        public Text countdowntext;

        public GameObject Truck;
        public GameObject Truck1;
        public GameObject Truck2;
        public GameObject Truck3;
        public bool isPause;
        /// <summary>
        /// Set once an end state is handled, which keeps the finish and time-up checks from calling
        /// GameOverFunctionController a second time.
        /// </summary>
        public bool gameOver;
        /// <summary>
        /// gameCalculation treats true as the player having finished the race.
        /// </summary>
        public bool endPosition;
        private System.TimeSpan remainTime;
        /// <summary>
        /// Seconds left on the race clock; it keeps counting down while not paused and can go below
        /// zero.
        /// </summary>
        public float mytime;
        /// <summary>
        /// Share of the starting time still left, 1.0 at start; it drives both the earning tier and
        /// the time-up check.
        /// </summary>
        public float timeBarValue;
        public float totalTime;
        public int lifes;
        public int earning;
        private RaycastHit hit;
        private Ray myRay;
        private Ray ray;
        public Touch touch;
        public GameObject parkingPoint;
        public GameObject spawnPoint;
        private bool consumeLifeFlag;
        private List<GameObject> parkingPoints = new List<GameObject>();
        private List<GameObject> spawnPoints = new List<GameObject>();

        public GameObject Loading;
        public GameObject skipBtn;
        /// <summary>
        /// Cleared by GameOverFunctionController, so the Time pref is written only by a finish
        /// handled before that call.
        /// </summary>
        public bool timebool = true;
        public DinausarScript dinasarscript;
        public GameObject AttackButton;
        public GameObject Bannerad;
        public GameObject Help;

        void Awake()
        {
        }

        void Start()
        {
            // Resets the time scale in case the scene was entered with it at 0, which would stall
            // the countdown coroutine.
            Time.timeScale = 1;
            for (int i = 0; i < controlonoff.Length; i++)
            {
                controlonoff[i].gameObject.SetActive(false);
            }

            StartCoroutine(countingtext());

            // The Earning stored by the previous race is added to TotalEarning here. Example:
            // TotalEarning 300 and Earning 150 give 450. Earning is then cleared, so a restart
            // does not add it again.
            totalEarninggameover = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
            PlayerPrefs.SetInt("TotalEarning", totalEarninggameover);
            PlayerPrefs.SetInt("Earning", 0);

            // The help panel appears only on level 1, and help hides it after three seconds.
            if (PlayerPrefs.GetInt("Level") == 1)
            {
                Help.SetActive(true);
                Invoke("help", 3f);
            }
            gameOver = false;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            remainTime = System.TimeSpan.FromSeconds(mytime);
            // Spawn child i and parking child i belong to level i+1, so parkingPoint needs at
            // least as many children as spawnPoint.
            for (int i = 0; i < spawnPoint.transform.childCount; i++)
            {
                spawnPoints.Add(spawnPoint.transform.GetChild(i).gameObject);
                parkingPoints.Add(parkingPoint.transform.GetChild(i).gameObject);
            }

            setLevelValues();
            totalTime = mytime;
            timeBarValue = 1.0f;
            consumeLifeFlag = true;
            Truck1.SetActive(false);
            Truck2.SetActive(false);
            Truck3.SetActive(false);
            // A Vehicle value other than 1, 2 or 3 leaves Truck as assigned in the inspector.
            if (PlayerPrefs.GetInt("Vehicle") == 1)
            {
                Truck = Truck1;
            }
            if (PlayerPrefs.GetInt("Vehicle") == 2)
            {
                Truck = Truck2;
            }
            if (PlayerPrefs.GetInt("Vehicle") == 3)
            {
                Truck = Truck3;
            }

            // Level must lie between 1 and the spawn child count. Level 3 uses child index 2;
            // level 0 would index -1 and throw.
            int level = PlayerPrefs.GetInt("Level");
            Truck.transform.position = spawnPoints[level - 1].transform.position;
            Truck.transform.rotation = spawnPoints[level - 1].transform.rotation;
            Truck.SetActive(true);
            for (int i = 0; i < parkingPoints.Count; i++)
            {
                parkingPoints[i].SetActive(false);
            }
            parkingPoints[level - 1].SetActive(true);
            // Fetched only after the vehicle is chosen, so it comes from the truck in use.
            dinasarscript = Truck.GetComponent<DinausarScript>();
        }

        void Update()
        {
            remainTime = System.TimeSpan.FromSeconds(mytime);
            gameCalculation();
            // One of the two branches below replaces this text in the same frame.
            timeText.text = " " + mytime.ToString(string.Empty);
            // TimeSpan.ToString gives hh:mm:ss with optional fractions. For 125.5 s it gives
            // "00:02:05.5000000", and characters 4 to 7 give "2:05". For 45.3 s, characters 6 and
            // 7 are shown as "45 Sec".
            if (remainTime > System.TimeSpan.FromSeconds(60))
            {
                timeText.text = " " + remainTime.ToString().Substring(4, 4);
            }
            else
            {
                timeText.text = " " + remainTime.ToString().Substring(6, 2)+" Sec";
            }
        }

        public void gameCalculation()
        {
            if (!isPause)
            {
                mytime = mytime - Time.deltaTime;

                if (!gameOver)
                {
                    // One extra frame time is subtracted, so totalTime 200 and mytime 100 give
                    // just under 0.5. The fraction stops updating after game over, so the bar
                    // stays where the race ended.
                    timeBarValue = (mytime - Time.deltaTime) / totalTime;
                }
            }
            if (endPosition && !gameOver)
            {
                // earning still holds the tier from the previous frame, because the tier checks
                // run further down.
                PlayerPrefs.SetInt("Earning", earning);
                if (timebool == true)
                {
                    // The value is truncated: 87.9 seconds left is saved as 87.
                    PlayerPrefs.SetInt("Time", (int) mytime);
                }
                PlayerPrefs.SetString("GameOver", "LevelComplete");
                GameOverFunctionController();
                gameOver = true;
            }

            // Reached only if the finish check above did not already set gameOver in this frame.
            if (timeBarValue <= 0 && !gameOver)
            {
                gameOver = true;
                PlayerPrefs.SetInt("Earning", 0);
                PlayerPrefs.SetInt("Time", 0);
                PlayerPrefs.SetString("GameOver", "TimeUp");
                GameOverFunctionController();
            }

            // Once a race is lost, every frame stores Crash with zero earning and time.
            if (gameOver && !endPosition)
            {
                gameOver = true;
                PlayerPrefs.SetString("GameOver", "Crash");
                PlayerPrefs.SetInt("Earning", 0);
                PlayerPrefs.SetInt("Time", 0);
            }

            // The ranges overlap at 0.5 and 0.3, and the later check wins: 0.5 gives 120 and 0.3
            // gives 90.
            if (timeBarValue <= 2.9f && timeBarValue >= 0.5f)
            {
                earning = 150;
            }
            if (timeBarValue <= 0.5f && timeBarValue >= 0.3f)
            {
                earning = 120;
            }
            if (timeBarValue <= 0.3f && timeBarValue > 0f)
            {
                earning = 90;
            }
            if (timeBarValue <= 0.0f)
            {
                earning = 0;
            }
        }

        public void pauseFunction()
        {
            isPause = true;
            pauseMenu.SetActive(true);
        }

        public void resumeFunction()
        {
            isPause = false;
            pauseMenu.SetActive(false);
        }

        void setLevelValues()
        {
            // A level outside 0 to 15 leaves mytime at its inspector value. Start copies the
            // result into totalTime, so the bar fraction is measured against it.
            switch (PlayerPrefs.GetInt("Level"))
            {
                case 0:
                    mytime = 300;
                    lifes = 10;
                    break;
                case 1:
                    mytime = 100;
                    lifes = 3;
                    break;
                case 2:
                    mytime = 200;
                    lifes = 3;
                    break;
                case 3:
                    mytime = 200;
                    lifes = 3;
                    break;
                case 4:
                    mytime = 200;
                    lifes = 3;
                    break;
                case 5:
                    mytime = 230;
                    lifes = 3;
                    break;
                case 6:
                    mytime = 230;
                    lifes = 3;
                    break;
                case 7:
                    mytime = 230;
                    lifes = 3;
                    break;
                case 8:
                    mytime = 230;
                    lifes = 3;
                    break;
                case 9:
                    mytime = 260;
                    lifes = 3;
                    break;
                case 10:
                    mytime = 260;
                    lifes = 3;
                    break;
                case 11:
                    mytime = 260;
                    lifes = 3;
                    break;
                case 12:
                    mytime = 260;
                    lifes = 3;
                    break;
                case 13:
                    mytime = 260;
                    lifes = 3;
                    break;
                case 14:
                    mytime = 260;
                    lifes = 3;
                    break;
                case 15:
                    mytime = 260;
                    lifes = 3;
                    break;
            }
        }

        public void PauseBtnFun()
        {
            // A zero timeScale makes Time.deltaTime 0, which also halts the race clock and any
            // scaled waits.
            Time.timeScale = 0;
            pauseFunction();
        }

        public void MainMenuFun()
        {
            Time.timeScale = 1;
            Application.LoadLevel("MainMenu");
        }

        public void ResumeFun()
        {
            resumeFunction();
            Time.timeScale = 1;
        }

        public void skipLevelButtonClick()
        {
            // Both the pause flag and a zero timeScale hold the clock while the dialog is open.
            isPause = true;
            Time.timeScale = 0;
            SkipLevelDialog.SetActive(true);
        }

        /// <summary>
        /// This unlocks the next level when this one is the highest unlocked. isPause stays true,
        /// so the race clock stays stopped behind the skip dialog.
        /// </summary>
        public void skipLevelyesButton()
        {
            Time.timeScale = 1;
            UnityAdsHelper.ShowAd();
            skipleveldialoggameover.SetActive(true);
            skiptextgameover.text = "You Have Skipped Level No " + PlayerPrefs.GetInt("Level");
            if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }
        }

        public void skipLevelNoButton()
        {
            Time.timeScale = 1;
            SkipLevelDialog.SetActive(false);
            resumeFunction();
        }

        public void RestartFun()
        {
            // WaitForSeconds in wait uses scaled time, so the time scale must be 1 first or the
            // reload would never happen.
            Time.timeScale = 1;
            Loading.SetActive(true);
            StartCoroutine(wait());
        }

        public void gameoverskipnextbutton()
        {
            Time.timeScale = 1;
           
            // At level 15 this button does nothing. The incremented Level is what the reloaded
            // scene's Start reads as the new level.
            if (PlayerPrefs.GetInt("Level") < 15)
            {
                Loading.SetActive(true);
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                StartCoroutine(waitforLevelLoad());
            }
        }

        IEnumerator waitforLevelLoad()
        {
            yield return new WaitForSeconds(2);
            
            Application.LoadLevel("GamePlay");
            AdmobAd.Instance().ShowInterstitialAd();
            AdsHandler.Instance.LoadAd();
            StopCoroutine(waitforLevelLoad());
        }

        IEnumerator wait()
        {
            yield return new WaitForSeconds(2);
            AdmobAd.Instance().ShowInterstitialAd();
           
            Application.LoadLevel("GamePlay");
            
            AdsHandler.Instance.LoadAd();
            StopCoroutine(wait());
        }

        public void GameOverFunctionController()
        {
            timebool = false;
            Bannerad.SetActive(true);
            // The GameOver pref selects the dialog. It holds one value, so each call shows at most
            // one of the three.
            if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
            {
                // If several position flags are true, the last one checked wins, so pos4 overrides
                // pos1.
                if (OpponentDinausars.pos1)
                {
                    PositionTextgameover.text = "1";
                }
                if (OpponentDinausars.pos2)
                {
                    PositionTextgameover.text = "2";
                }
                if (OpponentDinausars.pos3)
                {
                    PositionTextgameover.text = "3";
                }
                if (OpponentDinausars.pos4)
                {
                    PositionTextgameover.text = "4";
                }
                timeTxtgameover.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
                earningTxtgameover.text = " $ " + earning;
                // Only finishing the highest unlocked level unlocks another: with 4 unlocked,
                // winning level 4 makes 5, while replaying level 2 changes nothing.
                if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
                {
                    PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
                }
                // Shown after levels 3, 6, 9, 12 and 15 until the rate-now button sets RateUs to
                // 1.
                if (PlayerPrefs.GetInt("RateUs") == 0 && (PlayerPrefs.GetInt("Level")%3 == 0))
                {
                    rateusdialog.SetActive(true);
                }
                if (PlayerPrefs.GetInt("Level") < 15)
                {
                    levelcompletedialog.SetActive(true);
                    nextbuttongameover.SetActive(true);
                }
                // Level 15 has no next level, so the next button is hidden.
                if (PlayerPrefs.GetInt("Level") == 15)
                {
                    levelcompletedialog.SetActive(true);
                    nextbuttongameover.SetActive(false);
                }
            }
            if (PlayerPrefs.GetString("GameOver") == "Crash")
            {
                levelfaileddialog.SetActive(true);
                // The position comes from the PlayerPosition pref, not from the opponent flags
                // used on completion.
                gameoverfailedpos.text = " " + PlayerPrefs.GetInt("PlayerPosition");
                timeTxtgameover.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
                earningTxtgameover.text = " $ ";
				GoogleAnalytics.instance.LogScreen("Crash = " + PlayerPrefs.GetInt("Level"));
            }
            if (PlayerPrefs.GetString("GameOver") == "TimeUp")
            {
                leveltimeupdialog.SetActive(true);
                gameovertimeuppos.text = " " + PlayerPrefs.GetInt("PlayerPosition");
                timeTxtgameover.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
                earningTxtgameover.text = " $ ";
				GoogleAnalytics.instance.LogScreen("TimeUp = " + PlayerPrefs.GetInt("Level"));
            }
        }
        public void rateusdialogyesbuttonfn()
        {
            rateusdialog.SetActive(false);
            rateusdialognew.SetActive(true);
        }

        public void rateusdialognonewbuttonfn()
        {
            rateusdialognew.SetActive(false);
            rateusdialog.SetActive(false);
        }

        public void rateusdialognowbuttonfn()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dinoracing");
            // Storing 1 stops the every-third-level prompt in later races.
            PlayerPrefs.SetInt("RateUs", 1);
            rateusdialognew.SetActive(false);
            rateusdialog.SetActive(false);
        }

        public void ratedialoglaterbuttonfn()
        {
            // Storing 0 keeps the every-third-level prompt active.
            PlayerPrefs.SetInt("RateUs", 0);
            rateusdialognew.SetActive(false);
            rateusdialog.gameObject.SetActive(false);
        }

        IEnumerator countingtext()
        {
            // Shows 0 to 3, four values 1.2 s apart, then GO for 1.5 s: about 6.3 s pass before
            // the controls return.
            for (int i = 0; i <= 3; i++)
            {
                countdowntext.text = i.ToString();
                countdowntext.GetComponent<Animation>().Play("CountDownText");
                yield return new WaitForSeconds(1.2f);
            }
            countdowntext.GetComponent<Animation>().Play("Count");
            countdowntext.text = "GO";
            yield return new WaitForSeconds(1.5f);
            countdowntext.text = "";
            for (int i = 0; i < controlonoff.Length; i++)
            {
                controlonoff[i].gameObject.SetActive(true);
            }

            if (PlayerPrefs.GetInt("Level") < 15)
            {
                skipBtn.SetActive(true);
            }
            else
            {
                skipBtn.SetActive(false);
            }
            // These start the opponents' animation and spline movement only after the countdown
            // ends. FindGameObjectWithTag returns null when no active object has the tag, and the
            // chained GetComponent then throws, so objects tagged 1, 2 and 3 must exist.
            GameObject.FindGameObjectWithTag("1").GetComponent<Animation>().enabled = true;
            GameObject.FindGameObjectWithTag("1").GetComponent<splineMove>().enabled = true;
            GameObject.FindGameObjectWithTag("2").GetComponent<Animation>().enabled = true;
            GameObject.FindGameObjectWithTag("2").GetComponent<splineMove>().enabled = true;
            GameObject.FindGameObjectWithTag("3").GetComponent<Animation>().enabled = true;
            GameObject.FindGameObjectWithTag("3").GetComponent<splineMove>().enabled = true;
        }

        void help()
        {
            Help.SetActive(false);
        }
    }
}
