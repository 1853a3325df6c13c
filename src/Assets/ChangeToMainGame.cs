using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeToMainGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Time.timeScale carries over between scenes, so undo any freeze left by pause or game
        // over.
        Time.timeScale = 1f;
	}
	
	// Update is called once per frame
	void Update () {

        // Only an exact single touch advances; two or more fingers do nothing.
        if (Input.touchCount == 1)
        {
            SceneManager.LoadScene("ChooseShip", LoadSceneMode.Single);
        }
	}
}
