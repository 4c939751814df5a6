/*
 * Runs the level select menu. Start gathers the children of the object tagged Buttons and removes
 * the lock overlay, their first child, from the first unlockedlevelcount of them. A button calls
 * SetLevel with its one-based id. LoadLevel then either stores the zero-based index under Level
 * and opens GamePlay after one second, or shows the locked dialog.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    GameObject buttons;
    public GameObject[] lockedLevels;
    int unlockedlevelcount = 1;
    int levelID;

    public GameObject lockedDialog;
    public GameObject loadingSprite;

    void Awake()
    {
    }


    // Use this for initialization
    void Start()
    {
        levelID = 1;

        buttons = GameObject.FindWithTag("Buttons");
        lockedLevels = new GameObject[buttons.transform.childCount];
        for (int i = 0; i < buttons.transform.childCount; i++)
        {
            lockedLevels[i] = buttons.transform.GetChild(i).gameObject;
        }


        unlockedlevelcount = PlayerPrefs.GetInt("UnlockedLevel");

        // GetInt returns 0 when the key was never saved, so a first run starts with one level
        // unlocked.
        if(unlockedlevelcount==0)
        {
            unlockedlevelcount = 1;
            PlayerPrefs.SetInt("UnlockedLevel", unlockedlevelcount);
        }

        Debug.Log(PlayerPrefs.GetInt("UnlockedLevel"));
        UnlockedLevels();

        lockedDialog.SetActive(false);
        loadingSprite.SetActive(false);
    }

    public void SetLevel(int buttonID)
    {
        levelID = buttonID;
    }
    public void GoBack()
    {

        Application.LoadLevel(Application.loadedLevel - 1);
    }
    public void LoadLevel()
    {
        if (levelID <= unlockedlevelcount)
        {
            loadingSprite.SetActive(true);
            // Invoke runs on scaled time and would never fire while the time scale is 0.
            Time.timeScale = 1;
            Invoke("GamePlayAfterLoading", 1f);
            // Button 3 stores Level 2, which GameManager uses as the child index of its level.
            PlayerPrefs.SetInt("Level", levelID - 1);
            Debug.Log("Level Selected From Level Manager : " + PlayerPrefs.GetInt("Level"));
        }
        else
        {
            Debug.Log("Level is Locked " + unlockedlevelcount);
            lockedDialog.SetActive(true);
        }

    }


    void GamePlayAfterLoading()
    {

        Application.LoadLevel("GamePlay");
    }

    void UnlockedLevels()
    {
        for (int i = 0; i < unlockedlevelcount; i++)
        {
            // With 3 levels unlocked, buttons 0 to 2 lose their lock overlay.
            lockedLevels[i].transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    public void OnOkButtonClick()
    {
        lockedDialog.SetActive(false);

    }

   

}
