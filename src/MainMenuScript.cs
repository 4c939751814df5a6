/*
 * Handles the main menu. Start resets the time scale and initializes Unity Ads. Escape opens the
 * exit dialog and shows a Unity ad, or an interstitial from GoogleMobileAdsDemoScript when no
 * Unity ad is ready. The buttons load the next scene, open store pages, confirm or cancel
 * quitting, and toggle a sound flag.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class MainMenuScript : MonoBehaviour {
	public GameObject exitDialog;
	bool soundOn= true;
	public Button soundbutton;
	bool adshow = false;

	void Awake(){
		
	}

	// Use this for initialization
	void Start () {
		// Time.timeScale persists across scene loads, so a value set in another scene would
		// otherwise carry into the menu.
		Time.timeScale = 1;
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
	}
	
    void Update(){
        // GetKeyDown is true only on the frame the key goes down, so a held key asks for one ad.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitDialog.SetActive(true);
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else
            {
                // A GoogleMobileAdsDemoScript must be in the scene whenever no Unity ad is ready.
                FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
            }
        }
    }

	public void OnPlayButtonClick(){
		// Opens the next scene in build order.
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void OnRateButtonClick(){
		Application.OpenURL ("market://details?id=com.samplepublisher.sniper.war.wall.escape");
		Debug.Log ("Rate Button Click");
	}

	public void OnMoreAppsButtonClick(){
		Application.OpenURL ("market://search?q=pub:Sample Publisher");
	}

	public void OnYesButtonClick(){
		exitDialog.SetActive(false);
		// Application.Quit does nothing in the editor.
		Application.Quit ();
	}

	public void OnNoButtonClick(){
		exitDialog.SetActive(false);
	}

	public void OnSoundButtonClick(){
		soundOn = !soundOn;
		Debug.Log (soundOn);
	}		
}
