/*
 * Runs one round of play. Start reads the zero-based level index from PlayerPrefs, activates the
 * child of levels at that index with all its objectives, shows the objective text and freezes time
 * until the OK button is pressed. Kill handlers call UpdateCount, and Update ends the round as
 * LevelComplete once the kill target is met. Escape handlers call PrisonMissedtoSHoot, which ends
 * it as GameOver. GameOverScenerio saves the result under the GameOver key for the GameOver scene
 * and then runs a timed chain: wait image, ad, scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Both arrays are indexed by the zero-based level number, so each needs an entry for every
    /// level played; level 2 needs targetLevelCount[2] = 3 kills.
    /// </summary>
    public int[] targetLevelCount = new int[] { 1, 2, 3,4,5,6 };
    public int[] misschanceAnimals = new int[] { 1, 2, 3,4,5,6,7,8,9,10 };


    /// <summary>
    ///Level Variable
    /// </summary>
    public GameObject levels;
    GameObject currentLevel;
    public Transform[] levelObjectives;
    int objectivesCount;
    int currentLevelNumber;

    public Text textforkillAnimal;
    int countAchieved;
    bool istargetAchieved;
    /// <summary>
    /// This holds the number of escapes allowed per level, set in the Inspector and indexed by
    /// level number.
    /// </summary>
    public int[] missedfromSHoot;
    int missedAnimal;

    public GameObject pauseDialog;

    public Text cashtext;
    public Image levelfail, levelComplete;
    public Image pleaseWait;

    public GameObject shootingControls;
    public GameObject ObjectiveDialog;

    /// <summary>
    /// The field is static, so it outlives scene loads; Reset clears it in Awake before any level
    /// can end.
    /// </summary>
    public static bool isGameComplete;
    int PrisonerMissedfromSHoot;
    public Text objectiveDialogText;


    void Awake()
    {
        shootingControls.gameObject.SetActive(false);


        countAchieved = 0;
        // GameConstants fields are static and keep the last round's values across scene loads, so
        // they are cleared before play starts.
        Reset();
    }

    // Use this for initialization
    void Start()
    {

      

        currentLevelNumber = PlayerPrefs.GetInt("Level");
        // The level number is also the child index under levels, so Level 2 activates the third
        // child.
        currentLevel = setCurrentLevel(currentLevelNumber); // Function To Set Current Level
        currentLevel.SetActive(true);
        setCurrentObjective(currentLevel);
        ObjectiveDialogTextSet(currentLevelNumber);

        textforkillAnimal.text = countAchieved.ToString() + " / " + targetLevelCount[currentLevelNumber].ToString();

        cashtext.text = GameConstants.totalCash.ToString();

        pleaseWait.gameObject.SetActive(false);
        // Gameplay stays frozen behind the objective dialog until ObjectiveOkButton sets the time
        // scale back to 1.
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {

        if (!istargetAchieved)
        {
            // The <= test means a kill beyond the target still completes the level, and
            // istargetAchieved latches so this path fires only once.
            if (targetLevelCount[currentLevelNumber] <= countAchieved)
            {
                istargetAchieved = true;
                Debug.Log("Level Completed Successfully!");
                GameOverScenerio("LevelComplete");
            }
        }

    }


    void ObjectiveDialogTextSet(int levelno)
    {

        switch (levelno)
        {
            case 0:
                objectiveDialogText.text = "Hello Sniper !!! You have A Task to Kill "
                                               + "Ponited Prisoner"
                                               + "....Be Ready!!!";
                break;

            case 1:
                objectiveDialogText.text = "Hey Assasin, Some Prisoner Are searching" +
                                               " places for Escape..Kill Them";
                break;

            case 2:
                objectiveDialogText.text = "Keep Eye On Running Prisoner Before Covering"
                                               + " Safe Place, Don't Shoot Swat...Don't";
                break;

            case 3:
                objectiveDialogText.text = "Hmm ...We Added Some More Swat to Cover the "
                                               + "Prisoner From Running. Help Them And Shoot Prisoner";
                break;

            case 4:
                objectiveDialogText.text = "Just Shoot Them.. Just Shoot Them... " 
                                                + "We will not bear Any More...";
                    break;

            case 5:
                objectiveDialogText.text = "Just Focusing On Prisoners, Do Shoot When They "
                                              + "Trying to Escape...!!";
                break;

            case 6:
                objectiveDialogText.text = "Well Well... You have Done it quiet Nicely"
                                              + ", Now Finish The Work";
                break;

            case 7:
                objectiveDialogText.text = "Good Snipping.. Finish The Work Quickly.."
                                              + " Shoot Them";
                break;

            case 8:
                objectiveDialogText.text = "Some Prisoner Doing Wrong.Identify Them And"
                                               + " Shoot Them";
                break;

            case 9:
                objectiveDialogText.text = "Take HeadShot To Finish Work..  Best Of luck";
                break;


            default:

               
                break;
        }
    }


    GameObject setCurrentLevel(int levelID)
    {


        return levels.transform.GetChild(levelID).gameObject;
    
    }

    /// <summary>
    /// Every child of the chosen level is collected and activated at once.
    /// </summary>
    void setCurrentObjective(GameObject selctedLevel)
    {
        levelObjectives = new Transform[selctedLevel.transform.childCount];

        for (int i = 0; i < levelObjectives.Length; i++)
        {
            levelObjectives[i] = selctedLevel.transform.GetChild(i);
            levelObjectives[i].gameObject.SetActive(true);
        }
    }
    void setNextObjective()
    {

      
            objectivesCount++;
            if (objectivesCount < levelObjectives.Length)
                levelObjectives[objectivesCount].gameObject.SetActive(true);
    }
    /// <summary>
    /// This moves to the next objective once the current one has been deactivated, and stops when
    /// objectivesCount passes the end of the array.
    /// </summary>
    void checkObjectiveCompleteFlag()
    {
        if (objectivesCount < levelObjectives.Length)
        {
            if (!levelObjectives[objectivesCount].gameObject.activeSelf)
            {

                setNextObjective();

            }
        }

    }
    public void PrisonMissedtoSHoot()

    {
        PrisonerMissedfromSHoot++;

        Debug.Log("Count " + PrisonerMissedfromSHoot);
        // With missedfromSHoot[1] = 3, the third escape in level 1 ends the round as GameOver.
        if(PrisonerMissedfromSHoot >= missedfromSHoot[currentLevelNumber])
        {
            print("Game End ");

            GameOverScenerio("GameOver");



        }
    }

    public void UpdateCount()
    {

        Debug.Log("Count "+istargetAchieved);
        countAchieved++;
        textforkillAnimal.text = countAchieved.ToString() + " / " + targetLevelCount[currentLevelNumber].ToString();



    }
    public void animalMissedCounter()
    {
        missedAnimal++;
        checkCounterAnimal();
    }

    /// <summary>
    /// When misses reach misschanceAnimals for the level, this only writes to the log; it does not
    /// call GameOverScenerio.
    /// </summary>
    void checkCounterAnimal()
    {
        if (misschanceAnimals[currentLevelNumber] <= missedAnimal)
        {
            Debug.Log("Game End");

        }

    }


    public void ObjectiveOkButton()
    {
        Time.timeScale = 1;
        shootingControls.gameObject.SetActive(true);
        ObjectiveDialog.SetActive(false);
    } // Attach To OK Button In Objective Dialog


    /// <summary>
    /// Sets the reward, 1000 for LevelComplete and 0 for TimeUp or GameOver, and stores the status
    /// for the GameOver scene. Any other string changes no prefs or images but still schedules the
    /// calls below.
    /// </summary>
    public void GameOverScenerio(string status)
    {
        // A level ends once: later escapes, time-up or kills keep the first result.
        if (isGameComplete)
            return;
        isGameComplete = true;

        shootingControls.SetActive(false);
        Debug.Log("GameOVer Scenerio " + status);

       
        if (status == "LevelComplete")
        {

            GameConstants.cashachieved = 1000;
            PlayerPrefs.SetString("GameOver", "LevelComplete");
           


            levelComplete.enabled = true;

        }
        else if (status == "TimeUp")
        {
            GameConstants.cashachieved = 0;

            PlayerPrefs.SetString("GameOver", "TimeUp");
            levelfail.enabled = true;
          
        }
        else if (status == "GameOver")
        {
            GameConstants.cashachieved = 0;
            PlayerPrefs.SetString("GameOver", "GameOver");
            levelfail.enabled = true;
          
        }
        // Invoke runs on scaled time, so the wait image appears at 1 s, the ad at 2.5 s and the
        // GameOver scene at 3.5 s, and a pause in between delays them.
        Invoke("callGameOver", 1f);
        Invoke("AdsCalling", 2.5f);
        Invoke("CallToGAMEOVER", 3.5f);




    }

    void callGameOver()
    {

        pleaseWait.gameObject.SetActive(true);


    }

    void AdsCalling()
    {
                // An ad from Unity Ads is shown when one is ready; otherwise the interstitial
                // component found in the scene shows one.
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else
                {
                    FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();

                }
 
    }



    void CallToGAMEOVER()
    {

        Application.LoadLevel("GameOver");

    }
    void Reset()
    {
        GameConstants.head_shot = 0;
        GameConstants.animaldead = false;
        GameConstants.cashachieved = 0;
        isGameComplete = false;
    }

    public void OnPauseButtonPressed()
    {
       

        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        // A time scale of 0 halts physics, animation and pending Invoke calls until the game is
        // resumed.
        Time.timeScale = 0;
        pauseDialog.SetActive(true);

    } // Attach To Pause Button Func Call..
    public void OnResumeButtonPressed()
    {

        Time.timeScale = 1;
        pauseDialog.SetActive(false);

    } // Attach To Resume Button Func Call..
    public void OnRestarButtonPressed()
    {
        // The time scale is global and survives scene loads, so it is set back to 1 before
        // leaving.
        Time.timeScale = 1;
        pauseDialog.SetActive(false);

        // Reloading the active scene by build index restarts the current level with a fresh
        // GameManager.
        Application.LoadLevel(Application.loadedLevel);

    }
    public void OnMainButtonPressed()
    {

      
        Time.timeScale = 1;
        pauseDialog.SetActive(false);

        Application.LoadLevel("MainMenu");

    }

}
