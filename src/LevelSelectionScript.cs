/*
 * Builds a level-select screen: Start collects the children of "Levels", takes each one's first
 * child as its lock overlay and hides the locks of the first saved "UnlockedLevel" levels. A level
 * click saves its number and shows an interstitial ad, then loads "GamePlay" two seconds later,
 * but only when that button's lock is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelSelectionScript : MonoBehaviour {

	private GameObject[] levels;
	public GameObject[] locks;
	private int selectedLevel ;

 

	// Use this for initialization
	void Awake ()
	{
		
	}

 
	void Start () 
	{
		Time.timeScale = 1;
		int unlockedLevel = PlayerPrefs.GetInt ("UnlockedLevel", 1);
		Debug.Log (unlockedLevel);
		GameObject levelsGameObject = GameObject.Find ("Levels");
		levels = new GameObject[levelsGameObject.transform.childCount];
		for(int i =0;i<levelsGameObject.transform.childCount;i++)
		{
			levels[i] = levelsGameObject.transform.GetChild(i).gameObject;
		}
		
		locks = new GameObject[levels.Length];
		for(int i=0;i<levels.Length;i++)
		{
			locks[i] = levels[i].transform.GetChild(0).gameObject;
		}
		
		// With the default of 1, only the first level's lock is hidden.
		for(int i=0;i<unlockedLevel;i++)
		{
			
			locks[i].SetActive(false);
		}


	}

	public void Back()
	{

		print ("sasd");


	}

	public void LevelButtonClicked(int level)
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// Checks the lock on the button that was just selected, not one looked up from the level
		// argument; an inactive lock means the level is playable.
		if (!EventSystem.current.currentSelectedGameObject.transform.GetChild (0).gameObject.activeSelf) 
		{
			PlayerPrefs.SetInt("Level", level);
			print("Current Level "+PlayerPrefs.GetInt("Level", level));
			GameObject.Find ("Loading").GetComponent<Image> ().enabled = true;

			FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();

			// The loading image and ad stay on screen for two seconds before the scene changes.
			Invoke ("LevelLoad", 2);
		} else 
		{
			Debug.Log("Level unlocked");
		}
	}
	
	void LevelLoad()
	{
		Application.LoadLevel ("GamePlay");
	}
	
	public void SelectButtonClicked() {
		
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void BackButtonClicked() 
	{
		print ("BACK");
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("MainMenu");
	}
}
