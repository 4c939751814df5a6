using UnityEngine;
using UnityEngine.SceneManagement;

public class AdLoadingScreen : MonoBehaviour {



	// Use this for initialization
	void Start () {
        // Invoke runs on scaled time, so this never fires while timeScale is 0.
        Invoke("loadNextLevel", 2.5f);


    }

	// Update is called once per frame
	void Update () {
		
	}


    public void loadNextLevel() {

        SceneManager.LoadScene("MainMenu");
    }
}
