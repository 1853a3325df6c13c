/*
 * Polls four cross-platform buttons each frame and shows or hides a pause menu by setting
 * Time.timeScale to 0 or 1. It keeps the static GameIsPaused flag in step, and World reads that
 * flag. Restart reloads the active scene by build index and Quit loads ChooseShip. Both reset the
 * time scale and the flag, since statics and timeScale persist across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class Pause : MonoBehaviour
{
    public static bool GameIsPaused = false;
    public GameObject pauseMenuUI;
    
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first pressed button in this else-if order is handled in a frame.
        if (CrossPlatformInputManager.GetButtonDown("Pause"))
        {
            Paused();
        }
        else if(CrossPlatformInputManager.GetButtonDown("Resume"))
        {
            Resume();
        }
        else if(CrossPlatformInputManager.GetButtonDown("Restart"))
        {
            Restart();
        }
        else if(CrossPlatformInputManager.GetButtonDown("Quit"))
        {
            Quit();
        }
    }

    void Paused()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Quit()
    {
        SceneManager.LoadScene("ChooseShip");
        Time.timeScale = 1f;
        GameIsPaused = false;
    }
}
