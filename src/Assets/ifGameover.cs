using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ifGameover : MonoBehaviour {

    public static bool GameOverB = false;
    public GameObject GameOverMenuUI;
    public GameObject GameOverPanel;
    public Text scoreHigh;
    public GameController gameController;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        //if there is no game object with the "spaceship" tag
		if (GameObject.FindGameObjectWithTag("spaceship") == null)
        {
            // Update still runs at timeScale 0, so this starts a coroutine on every frame the
            // tagged ship is missing.
            StartCoroutine(timeToWait());
        }
	}


    IEnumerator timeToWait()
    {
        // A zero-second wait defers showing the game-over UI to a later frame.
        yield return new WaitForSeconds(0);
        GameOverMenuUI.SetActive(true);
        GameOverPanel.SetActive(true);
        Time.timeScale = 0f;
        GameOverB = true;
        scoreHigh.text = gameController.score.ToString();
    }
}
