using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

    public int hazardCount = 10;
    public GameObject hazard;
    public Vector2 spawnValues;
    public float duration = 0.5f;
    public float spawnWait;
    public float startWait;
    public float startWaitWave;
    public float waveWait;
    public Text scoreText;
    public Text waveCounterText;
    private int waveCounter;
    private bool waveCounterBool;
    public float asteroidForce;
    public GameObject[] asteroids;
    private int randomAsteroids;
    public int score;
    public Transform playerPrefab;

    // Use this for initialization
    void Start () {
        score = 0;
        asteroidForce = 0;
        waveCounter = 1;
        UpdateScore();
        // The coroutine runs to its first yield right here, so the first wait uses startWait's
        // Inspector value, not the 2 assigned below.
        StartCoroutine(SpawnWaves());
        startWait = 2;
        spawnWait = 2.5f;
    }
    
    //Set up repeatable game objects that are also IEnumerators
    IEnumerator SpawnWaves()
    {
        //Use the Yield Return new waitforseconds before any set up, and or after any wave sequences.
        yield return new WaitForSeconds(startWait);

        //While true loop because this is an IEnumerator. Basically make sure it's looping always. If you don't have this, it's a finite loop and it's just going to go once.
        while (true)
        {
            // Show "Wave N" for startWaitWave seconds, then clear it before the asteroids start.
            waveCounterBool = true;
            UpdateWave();

            yield return new WaitForSeconds(startWaitWave);
            waveCounterBool = false;
            UpdateWave();
            

        //This For loop allows you to spawn multiple copies of objects at a time, these can be specified in the inspected
            for (int i = 0; i < hazardCount; i ++)
            {
                // The integer Random.Range excludes the upper bound, so any asteroid prefab can be
                // picked.
                randomAsteroids = Random.Range(0, asteroids.Length);
                //Spawn this position at any random location within an X and an Y coordinate. 
                Vector2 spawnPosition = new Vector2(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y);
                //InvertRotation is there to say we do not need to invert it since we're spawning them at 0 
                Quaternion spawnRotation = Quaternion.identity;
                //Clone an object, in this case a random asteroid, and give it the spawn position and the spawn rotation. 
                GameObject asteroid = Instantiate(asteroids[randomAsteroids], spawnPosition, spawnRotation);
                // The push is random in [0, asteroidForce]. asteroidForce starts at 0, so
                // first-wave asteroids get no push here.
                asteroid.GetComponent<Rigidbody2D>().AddRelativeForce(Vector2.down * Random.Range(0.0f, asteroidForce));
                yield return new WaitForSeconds(spawnWait);
            }

            // Waves grow by 5 hazards each, so 10, 15, 20 and so on.
            hazardCount = hazardCount + 5;

            // Difficulty curve: spawnWait drops by 0.1 per wave from 2.5 to about 1.5, then by
            // 0.01 per wave down toward 0.55. asteroidForce gains 3, then 2, then 1 per wave.
            if (spawnWait <= 2.5f && spawnWait >= 1.5f)
            {
                spawnWait = spawnWait - 0.1f;
                asteroidForce = asteroidForce + 3;
            }
            else if (spawnWait < 1.5f && spawnWait >= 0.55f)
            {
                spawnWait = spawnWait - 0.01f;
                asteroidForce = asteroidForce + 2;
            }
            else if (spawnWait < 0.55f)
            {
                // 0.5 still satisfies the < 0.55 test, so every later wave lands here and only the
                // force keeps growing.
                spawnWait = 0.5f;
                asteroidForce = asteroidForce + 1;
            }

            // Incremented after the wave, so the label at the next loop start shows the next
            // number.
            waveCounter++;

            //This line HAS TO Exist otherwise unity gets stuck in a while loop because there is no pause and will crash the program
            yield return new WaitForSeconds(waveWait);
        }
    }


    //AddScore is mark as public because we need to add a score from another script (since this is gameController, other games may score)
    public void AddScore(int newScoreValue)
    {
        //This line adds the value of the number entered directly into the score variable. 
        score += newScoreValue;
        //this updates the local game variables
        UpdateScore();
    }

    void UpdateScore()
    {
        //here we are converting a string to text, given that it's a text.
        scoreText.text = "Score:" + score;

    }

    /// <summary>
    /// waveCounterBool picks between showing the wave number and blanking the label.
    /// </summary>
    void UpdateWave()
    {
        if (waveCounterBool == true)
        {
            waveCounterText.text = "Wave " + waveCounter;
        }
        else if (waveCounterBool == false)
        {
            waveCounterText.text = string.Empty;
        }
    }
}
