/*
 * Shows the result of the round that just ended and settles the reward. Start reads the result
 * string and level index that GameManager saved, and stores the index plus one so Next opens the
 * following level. It then shows the matching sprite and unlocks a level on success. Cash is the
 * banked total plus the round reward plus 100 per head shot, and the sum is banked again. Restart
 * steps the index back, and Home returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;




public class GameOver : MonoBehaviour {

    public GameObject levelCompletesprite;

    public GameObject gameoversprite;

    public GameObject timeupsprite;

    public GameObject nextbutton;

    int currentLevel;
    int unlockedLevel;


    string currentStatus;
    public GameObject loadingSprite;
    public Text cashtext, headShot, totalCash;


    void Awake() {

    }

    // Use this for initialization
    void Start() {

        currentStatus = PlayerPrefs.GetString("GameOver");
        currentLevel = PlayerPrefs.GetInt("Level");

        currentLevel = currentLevel + 1;

        PlayerPrefs.SetInt("Level", currentLevel);

        unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel", 1);



        showDialog(currentStatus);

        // The advanced index 10 comes after the last level, so the Next button is hidden.
        if (currentLevel == 10)
        {
            nextbutton.SetActive(false);
        }
        loadingSprite.SetActive(false);


        headShot.text = GameConstants.head_shot + "*" + "100" + "=" + (GameConstants.head_shot * 100);
        cashtext.text = GameConstants.cashachieved.ToString();

       // A total of 500, a reward of 1000 and 2 head shots give 500 + 1000 + 200 = 1700.
       int  mtotal =  GameConstants.totalCash+ GameConstants.cashachieved +  (GameConstants.head_shot * 100);
       totalCash.text = GameConstants.totalCash+"+"+ GameConstants.cashachieved + "+" + (GameConstants.head_shot * 100) + "=" + mtotal.ToString();

        GameConstants.totalCash = mtotal;


    }

    void showDialog(string currentStatus)
    {
        Debug.Log("In showDialog "+ currentStatus);
        if (currentStatus == "LevelComplete")
        {
            gameoversprite.SetActive(false);
            timeupsprite.SetActive(false);

            // Level already holds the advanced index. Finishing index 0 with one level unlocked
            // compares 1 to 1 and unlocks a second level; replaying an older level unlocks
            // nothing.
            if (PlayerPrefs.GetInt("Level") == unlockedLevel)
                PlayerPrefs.SetInt("UnlockedLevel", unlockedLevel + 1);



        }
        if (currentStatus == "TimeUp")
        {
            levelCompletesprite.SetActive(false);
            gameoversprite.SetActive(false);
            timeupsprite.SetActive(true);
            nextbutton.SetActive(false);
        }

        if (currentStatus == "GameOver")
        {
            levelCompletesprite.SetActive(false);
            gameoversprite.SetActive(true);
            timeupsprite.SetActive(false);
            nextbutton.SetActive(false);
        }
    }

    public void OnNextButtonClicked()
    {
        loadingSprite.SetActive(true);

        GamePlayAfterLoading();
      

    }

    void GamePlayAfterLoading()
    {
        PlayerPrefs.SetInt("Level", currentLevel);

        Application.LoadLevel("GamePlay");
    }



    public void OnRestartButtonClicked()
    {
        // Start advanced Level, so step back to replay the level that just ended.
        PlayerPrefs.SetInt("Level", currentLevel - 1);

        Application.LoadLevel("GamePlay");

    }

    public void OnHomeButtonClicked()
    {
        Application.LoadLevel("MainMenu");
    }

    public void OnRateButtonCliked()

    {
        // This opens the game's store page in the device browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper");
        Debug.Log("Rate Button Clicked");



    }
}
