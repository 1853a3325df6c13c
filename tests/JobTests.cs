// One test a job of ../shared/GAME.md, played through the example's scenes and commands. The tests
// share the game's statics, as scenes do in Unity, so they sit in one class and run one after another.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test begins from Program.Start at a
    /// freshly built menu.
    /// </summary>
    public JobTests()
    {
        Program.Start();
    }

    /// <summary>
    /// Returns only the last command's status. A refused command returns its reason instead, which
    /// fails the assertions that follow.
    /// </summary>
    static string Play(params string[] lines)
    {
        string status = "";
        foreach (string line in lines)
            status = Program.Run(line);
        return status;
    }

    [Fact]
    public void OneFingerOrStartLeavesTheMenu()
    {
        // Two fingers keep the menu and one finger leaves it; Start is then checked from a fresh
        // menu.
        Assert.Equal("Menu", Play("touch 2"));
        Assert.Equal("ChooseShip", Play("touch 1"));
        Program.Start();
        Assert.Equal("ChooseShip", Play("press Start"));
    }

    [Fact]
    public void ChosenShipSpawnsWithFullLives()
    {
        // Both lives counters read x 3, and no wave text shows yet.
        Assert.StartsWith("RocketScience | Score:0 | wave '' | ship x 3 | world x 3 |", Play("press Start", "ship 2"));
        var ship = GameObject.FindWithTag("spaceship");
        Assert.Equal("Ship2", ship.name);
        Assert.Equal(-4f, ship.transform.position.y);
    }

    [Fact]
    public void ShipSteersAndShootsOneBulletAtATime()
    {
        // Ship 1 tops out at 5, so steer 1 sets x velocity 5. The 0.1 s of the command moves the
        // ship 0.5, and after steer 0 it is expected to stay at 0.50.
        Play("press Start", "ship 1", "steer 1");
        Assert.Equal(5f, GameObject.FindWithTag("spaceship").GetComponent<Rigidbody2D>().velocity.x);
        Assert.Contains("bullets 1 | ship at x 0.50, shots heard 1 |", Play("steer 0", "press Fire1"));
        Assert.Equal(10f, GameObject.FindWithTag("bullet").GetComponent<Rigidbody2D>().velocity.y);
        // A second Fire1 adds no bullet and no sound. The bullet is still there after 2.2 s and
        // gone 0.3 s later.
        Assert.Contains("bullets 1 | ship at x 0.50, shots heard 1 |", Play("press Fire1", "wait 2.2"));
        Assert.Contains("bullets 0", Play("wait 0.3"));
    }

    [Fact]
    public void AsteroidsComeInWaves()
    {
        // Wave 1's text shows at 3 s with no asteroid yet; the first asteroid is in by 5 s and ten
        // are in by 29 s.
        Assert.Contains("wave 'Wave 1' | ship x 3 | world x 3 | asteroids 0", Play("press Start", "ship 0", "wait 3"));
        Assert.Contains("wave '' | ship x 3 | world x 3 | asteroids 1", Play("wait 2"));
        Assert.Contains("wave '' | ship x 3 | world x 3 | asteroids 10", Play("wait 24"));
        Assert.Contains("wave 'Wave 2' | ship x 3 | world x 3 | asteroids 10", Play("wait 4.5"));
        var gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        // Once wave 2 begins, the controller holds 15 hazards, 2.4 s between spawns and a force of
        // 3.
        Assert.Equal((15, 2.4f, 3f), (gameController.hazardCount, gameController.spawnWait, gameController.asteroidForce));
        // The spawn wait steps by 0.1 to 1.4, then by 0.01 to 0.55, then holds at 0.5; the force grows each wave
        Play("wait 870");
        Assert.Equal((70, 35f), (gameController.hazardCount, gameController.asteroidForce));
        // Set just above 0.5 to see the wait settle at 0.5 within the next 100 s.
        gameController.spawnWait = 0.55f;
        Play("wait 100");
        Assert.Equal((0.5f, 38f), (gameController.spawnWait, gameController.asteroidForce));
    }

    [Fact]
    public void ShotAsteroidScores()
    {
        Play("press Start", "ship 0", "wait 4.5", "press Fire1");
        int scoreValue = GameObject.FindWithTag("asteroid").GetComponent<asteroidMoving>().scoreValue;
        // `edge` removes nothing and scores nothing. `shot` then scores that asteroid's value,
        // removes both asteroid and bullet, shakes once and leaves an Explosion.
        Assert.Contains("Score:0 | wave '' | ship x 3 | world x 3 | asteroids 1 | bullets 1", Play("edge"));
        string status = Play("shot");
        Assert.Contains("Score:" + scoreValue + " | wave '' | ship x 3 | world x 3 | asteroids 0 | bullets 0", status);
        Assert.Contains("shakes 1", status);
        Assert.Contains(Engine.objects, o => o.name == "Explosion");
    }

    [Fact]
    public void ShipLosesLivesToHardHitsThenGameOver()
    {
        Play("press Start", "ship 0", "wait 4.5");
        // Speed 2 costs no life and leaves the asteroid in play; speed 4 costs one life and
        // removes it.
        Assert.Contains("ship x 3 | world x 3 | asteroids 1", Play("hit ship 2"));
        Assert.Contains("ship x 2 | world x 3 | asteroids 0", Play("hit ship 4"));
        Assert.Contains("ship x 1", Play("wait 2.5", "hit ship 4", "wait 2.5"));
        string status = Play("hit ship 4");
        Assert.Contains("ship x 0 | world x 3 | asteroids 0 | bullets 0 | no ship", status);
        // Four hits give four shakes, and game over shows score 0 and leaves timeScale at 0.
        Assert.EndsWith("shakes 4 | GAME OVER score 0", status);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PlanetLosesLivesThenGameOverStopsTime()
    {
        Play("press Start", "ship 0", "wait 4.5");
        Assert.Contains("world x 3 | asteroids 1", Play("hit world 2"));
        Assert.Contains("world x 2 | asteroids 0", Play("hit world 4"));
        Play("wait 2.5", "hit world 4", "wait 2.5");
        string status = Play("hit world 4");
        Assert.Contains("world x 0 | asteroids 0", status);
        Assert.EndsWith("GAME OVER score 0", status);
        // No asteroid is left at game over, and 5 s of frames later there are still none.
        Assert.Null(GameObject.FindWithTag("asteroid"));
        Assert.Contains("asteroids 0", Play("wait 5"));
    }

    [Fact]
    public void PauseMenuStopsResumesRestartsAndQuits()
    {
        Play("press Start", "ship 2", "wait 4.5", "press Fire1", "shot", "hit ship 4");
        string paused = Play("press Pause");
        Assert.EndsWith("| paused", paused);
        Assert.Equal(0f, Time.timeScale);
        // With timeScale at 0, wait 1 leaves the status line unchanged.
        Assert.Equal(paused, Play("wait 1"));
        Assert.DoesNotContain("paused", Play("press Resume"));
        Assert.Equal(1f, Time.timeScale);
        // Restart rebuilds the game with the same ship, Ship2, and resets the score and both
        // lives.
        Assert.StartsWith("RocketScience | Score:0 | wave '' | ship x 3 | world x 3 | asteroids 0", Play("press Restart"));
        Assert.Equal("Ship2", GameObject.FindWithTag("spaceship").name);
        Play("press Quit");
        // Quit goes back to ChooseShip.
        Assert.Equal("ChooseShip", SceneManager.GetActiveScene().name);
    }
}
