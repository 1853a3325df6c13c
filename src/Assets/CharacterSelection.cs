/*
 * Saves the chosen ship index in a static field, which survives scene loads, then loads
 * RocketScience.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterSelection : MonoBehaviour {

    public static int PlayerNum;

    // Use this for initialization
    void Start () {
        Time.timeScale = 1f;
	}
	
	public void CharacterSelect(int selected)
    {
        PlayerNum = selected;
        SceneManager.LoadScene("RocketScience", LoadSceneMode.Single);
    }
}
