/*
 * Spins the world object each frame and counts its three lives. A collision harder than deathForce
 * destroys the other object, costs a life and shakes the camera. At zero lives the world is
 * destroyed and the game-over UI shows the GameController score, with time frozen.
 */
using UnityEngine;
using UnityEngine.UI;



public class World : MonoBehaviour {

    public static float speed = 0.05f;
    public float deathForce;
    private int respawn;
    public GameObject GameOverMenuUI;
    public GameObject GameOverPanel;
    public static bool GameOverB = false;
    public Text scoreHigh;
    public GameController gameController;
    public Text WorldsLife;
    public Rigidbody2D rb2D;
    private shake ShakeSC; 

    // Use this for initialization
    void Start () {
        respawn = 3;
        UpdateLifes();
        ShakeSC = GameObject.FindGameObjectWithTag("ScreenShake").GetComponent<shake>();
    }
	
	// Update is called once per frame
	void Update () {
        // Rotation is per frame and not scaled by deltaTime; speed is set after rotating, so a
        // pause takes effect on the next frame.
        transform.Rotate(0f, 0f, speed);

        
        if(Pause.GameIsPaused)
        {
            speed = 0;
        }
        else
        {
            speed = 0.05f;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.relativeVelocity.magnitude > deathForce)
        {
            Destroy(collision.gameObject);
            // respawn starts at 3 and only falls, so every hard hit passes: 3, 2, 1, then 0 ends
            // the game.
            if (respawn <= 3)
            {
                ShakeSC.CamShake();
                respawn = respawn - 1;
                UpdateLifes();
                if (respawn == 0)
                {
                    ShakeSC.CamShake();
                    Destroy(gameObject);
                    GameOver();
                }
            }
        }
    }

    void GameOver()
    {
        GameOverMenuUI.SetActive(true);
        GameOverPanel.SetActive(true);
        // Zero timeScale also halts physics and the wave coroutine's WaitForSeconds.
        Time.timeScale = 0f;
        GameOverB = true;
        scoreHigh.text = gameController.score.ToString();
    }

    void UpdateLifes()
    {
        WorldsLife.text = "x " + respawn;
    }


}
