/*
 * Counts down the time limit for the current level and ends the game when it runs out. Start reads
 * the saved level index, finds the GameManager on the "LevelManager" object, and sets the limit.
 * Update subtracts frame time, shows minutes:seconds, and reports "TimeUp" once time reaches one
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTime : MonoBehaviour {
	public GameManager gameManager;
	public GameObject text;
	int minutes;
	int seconds;
	float milliseconds;
	int currentLevel;
	float time = 0f;
	bool startTime = false;

	// Use this for initialization
	void Start () {
		currentLevel = PlayerPrefs.GetInt ("Level");
		gameManager = GameObject.Find ("LevelManager").GetComponent<GameManager> ();
		// The cases start at 1, so saved level 0 gets 60 seconds.
		setTimeLevel (currentLevel + 1);
	}
	
	// Update is called once per frame
	void Update () {
		time = time -  Time.deltaTime;
		minutes = (int)time / 60;
		if (seconds >= 0) {
			seconds = (int)time % 60;
		}
		text.GetComponent<Text> ().text = minutes.ToString () + ":" + seconds.ToString ();
		// startTime is cleared first, so GameOverScenerio runs only once.
		if (time <= 1f && startTime == true) {
			Debug.Log ("Time ENd");
			startTime = false;
			gameManager.GameOverScenerio ("TimeUp");
		}
	}

	void setTimeLevel(int currentLevel){
		switch (currentLevel) {
				case 1:
						time = 60f;
						break;
		case 2:
			time = 70f;
			break;
		case 3:
			time = 80f;
			break;
				case 4:
						time = 100f;
						break;
				case 5:
						time = 130f;
						break;
		case 6:
			time = 150f;
			break;
		case 7:
			time = 200f;
			break;
		case 8:
			time = 230f;
			break;
		case 9:
			time = 250f;
			break;
				case 10:
						time = 230f;
						break;
				// An unmatched level leaves time at 0, which ends the level on the first frame.
				default:
						break;
		}
		startTime = true;
	}
}
