using UnityEngine;

public class DeActive : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Any object carrying this disappears two scaled seconds after Start.
        Invoke("onAnimationEnd", 2f);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void onAnimationEnd() {
        transform.gameObject.SetActive(false);
    }
}
