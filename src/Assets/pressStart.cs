using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class pressStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // timeScale persists across scenes, so reset it here.
        Time.timeScale = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		// Reads "Start" through CrossPlatformInputManager. StartGame is also public for UI
		// buttons.
		if(CrossPlatformInputManager.GetButtonDown("Start"))
        {
            StartGame();
        }
	}

    public void StartGame()
    {
        SceneManager.LoadScene("ChooseShip", LoadSceneMode.Single);
    }
}
