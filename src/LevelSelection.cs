/*
 * Drives a level picker that shows one level image and one number image at a time, both picked by
 * counter. The forward and previous handlers move counter and swap which images are visible. Every
 * frame, Update hides a navigation button at either end and shows the lock overlay when counter is
 * past the saved unlocked level. It also disables all four buttons while the locked dialog is
 * open. Choosing an unlocked level saves counter as "Level" and opens GamePlay after a two-second
 * loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public Image dummyimage;
	/// <summary>
	/// counter is the zero-based index of the level on screen, and it is the value stored under
	/// "Level" when a level is chosen.
	/// </summary>
	int counter=0;
	public Image[] levelImages;
	public Image[] levelnumbers;
	public Button forwardButton;
	public Button previousbutton;
	public Button selectbutton;
	public Button backButton;
	public GameObject loading;
	public GameObject lockedImage;

	int currentLevel;
	int unlockedLevel;
	public GameObject lockedDialog;

	// Use this for initialization
	void Awake(){
	}

	void Start () {
		currentLevel = PlayerPrefs.GetInt ("Level");
		// GetInt gives 0 for a missing key, so on a fresh install only index 0 passes the unlock
		// check in Update.
		unlockedLevel = PlayerPrefs.GetInt ("UnlockedLevel");
		int firstLevel=0;
		for (int i = 0; i < levelImages.Length; i++) {
			levelImages [i].gameObject.SetActive (false);
		}
		// The picker opens on the first level to match counter;
		// levelImages and levelnumbers must not be empty.
		levelImages [firstLevel].gameObject.SetActive (true);
		for (int i = 0; i < levelnumbers.Length; i++) {
			levelnumbers[i].gameObject.SetActive(false);
		}
		levelnumbers[firstLevel].gameObject.SetActive(true);
		loading.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		// The press handlers stay in range only because these buttons are hidden at the ends; with
		// 5 images, forward hides at counter 4.
		if (counter > levelImages.Length - 2) {
			forwardButton.gameObject.SetActive(false);
		} else {
			forwardButton.gameObject.SetActive(true);
		}

		if (counter < 1) {
			previousbutton.gameObject.SetActive(false);
		} else {
			previousbutton.gameObject.SetActive(true);
		}

		// Indices up to and including unlockedLevel are open; with unlockedLevel 2, indices 0 to 2
		// clear the overlay.
		if (unlockedLevel >= counter) {
			lockedImage.SetActive(false);
		} else {
			lockedImage.SetActive(true);
		}

		if (lockedDialog.activeSelf) {
			forwardButton.interactable = false;
			previousbutton.interactable = false;
			selectbutton.interactable = false;
			backButton.interactable = false;
		}  else {
			forwardButton.interactable = true;
			previousbutton.interactable = true;
			selectbutton.interactable = true;
			backButton.interactable = true;
			
		}
	}

	public void OnPressingForwardButton(){
		counter++;
		for(int i=0;i<levelImages.Length;i++){
			levelImages[i].gameObject.SetActive(false);
		}
		// The same index is used for levelnumbers, so it needs at least as many entries as
		// levelImages.
		levelImages [counter].gameObject.SetActive (true);


		for (int i = 0; i < levelnumbers.Length; i++) {
			levelnumbers[i].gameObject.SetActive(false);
		}
		levelnumbers[counter].gameObject.SetActive(true);
	}

	public void OnPressingPreviousButton(){
		counter--;
		for(int i=0;i<levelImages.Length;i++){
			levelImages[i].gameObject.SetActive(false);
		}
		levelImages [counter].gameObject.SetActive (true);

		for (int i = 0; i < levelnumbers.Length; i++) {
			levelnumbers[i].gameObject.SetActive(false);
		}
		levelnumbers[counter].gameObject.SetActive(true);
	}
	public void OnPressingBackButton(){
		Application.LoadLevel (Application.loadedLevel - 1);
	}

	public void OnNextBackButton(){

		// The lock check reads the overlay that Update last set rather than comparing counter
		// again.
		if (lockedImage.activeSelf) {
			Debug.Log("Level Locked");
			lockedDialog.SetActive(true);
		} else {

			PlayerPrefs.SetInt ("Level", counter);
			Debug.Log ("Level number Selected " + PlayerPrefs.GetInt ("Level"));
			loading.SetActive (true);
			// Invoke finds the method by its name string, so renaming callingGamePlay would stop
			// the scene load without a compile error.
			Invoke ("callingGamePlay", 2f);
		}

	}

	void callingGamePlay(){
		Application.LoadLevel ("GamePlay");
	}

	public void OnOkButtonPressed() {
		lockedDialog.SetActive (false);
	}

	void callAds(){
	}
}
