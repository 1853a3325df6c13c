// The start: does the Unity editor's and the player's part. It builds the three scenes of the build list
// with the inspector's values, as their scene files would, then turns typed commands into touches,
// on-screen buttons and physics contacts, runs frames, and prints one status line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Keeps the game scene's UI objects in static fields so that Status can read them after BuildGame.
/// They are set again each time the RocketScience scene is built, and Status reads them only while
/// that scene is active.
/// </summary>
public static class Program
{
    /// <summary>
    /// Names that `press` accepts. The same array feeds the help text in needs, so a name added
    /// here is both allowed and listed.
    /// </summary>
    static readonly string[] buttons = { "Start", "Fire1", "Pause", "Resume", "Restart", "Quit" };
    /// <summary>
    /// Sizes the ship prefab array in BuildGame and bounds the `ship` command, so a valid index
    /// runs from 0 to shipCount - 1: 0, 1 or 2.
    /// </summary>
    const int shipCount = 3;
    // Why a command can't be done
    static readonly Dictionary<string, string> needs = new Dictionary<string, string>
    {
        ["touch"] = "a number of fingers", ["press"] = "a button: " + string.Join(", ", buttons),
        ["ship"] = "the ChooseShip screen and a ship from 0 to " + (shipCount - 1), ["steer"] = "a number", ["wait"] = "a number of seconds",
        ["hit"] = "ship or world and an asteroid in play, and a speed", ["shot"] = "an asteroid and a bullet in play", ["edge"] = "an asteroid in play"
    };

    // What the status line reads in the game scene
    static Text scoreText, waveCounterText, shipLifes, worldsLife, scoreHigh;
    static GameObject pauseMenu, gameOverPanel, planet;
    /// <summary>
    /// Status prints this Animator's trigger count as shakes.
    /// </summary>
    static Animator camAnim;

    /// <summary>
    /// Reads commands until standard input ends (ReadLine returns null) and prints one line for
    /// each. A blank line has no command word, so it gets the unknown-command reply.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    // Fills the build list and loads scene 0
    public static void Start()
    {
        // The order fixes the build indexes: Menu is 0, ChooseShip 1 and RocketScience 2.
        // LoadScene by name looks its index up in this array.
        SceneManager.buildList = new (string, Action)[] { ("Menu", BuildMenu), ("ChooseShip", BuildChooseShip), ("RocketScience", BuildGame) };
        // Load clears Engine's objects, coroutines and timers before building scene 0, so calling
        // Start again, as the tests do, brings back a fresh menu scene.
        SceneManager.Load(0);
    }

    static void BuildMenu()
    {
        var menu = new GameObject("Menu");
        menu.AddComponent<pressStart>();
        menu.AddComponent<ChangeToMainGame>();
    }

    static void BuildChooseShip()
    {
        new GameObject("ChooseShip").AddComponent<CharacterSelection>();
    }

    static void BuildGame()
    {
        var cam = new GameObject("Main Camera") { tag = "ScreenShake" };
        camAnim = cam.AddComponent<Animator>();
        // The shake component gets the same Animator that Status reads, so the triggers set on it
        // appear as shakes.
        cam.AddComponent<shake>().camAnim = camAnim;

        scoreText = new GameObject("Score").AddComponent<Text>();
        waveCounterText = new GameObject("WaveCounter").AddComponent<Text>();
        shipLifes = new GameObject("ShipLifes") { tag = "text" }.AddComponent<Text>();
        worldsLife = new GameObject("WorldsLife").AddComponent<Text>();
        scoreHigh = new GameObject("ScoreHigh").AddComponent<Text>();
        // The menus start inactive. Engine runs no behaviours on inactive objects and FindWithTag
        // skips them, and Status adds paused or GAME OVER only once PauseMenu or GameOverPanel is
        // set active.
        var gameOverMenu = new GameObject("GameOverMenu");
        gameOverMenu.SetActive(false);
        gameOverPanel = new GameObject("GameOverPanel");
        gameOverPanel.SetActive(false);
        pauseMenu = new GameObject("PauseMenu");
        pauseMenu.SetActive(false);
        new GameObject("Boundary") { tag = "boundary" }.AddComponent<Collider2D>();

        // Prefab takes these templates out of Engine.objects, so they are never started or updated
        // and InPlay never counts them; Instantiate puts copies into the scene.
        var explosion = Prefab("Explosion", "Untagged");
        var asteroids = new GameObject[3];
        for (int i = 0; i < asteroids.Length; i++)
        {
            asteroids[i] = Prefab("Asteroid" + i, "asteroid");
            var mover = asteroids[i].AddComponent<asteroidMoving>();
            mover.rb = asteroids[i].AddComponent<Rigidbody2D>();
            asteroids[i].AddComponent<Collider2D>();
            mover.maxThrust = 0.5f;
            mover.maxTorque = 1f;
            // Asteroid0, Asteroid1 and Asteroid2 are worth 10, 20 and 30.
            mover.scoreValue = 10 * (i + 1);
            mover.explosion = explosion;
        }
        var bullet = Prefab("Bullet", "bullet");
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Collider2D>();
        var ships = new GameObject[shipCount];
        for (int i = 0; i < ships.Length; i++)
        {
            ships[i] = Prefab("Ship" + i, "spaceship");
            ships[i].AddComponent<Rigidbody2D>();
            ships[i].AddComponent<AudioSource>();
            var movement = ships[i].AddComponent<shipMovementPhone>();
            // The ships differ only in top speed: 4, 5 and 6 for Ship0, Ship1 and Ship2.
            movement.maxVelocity = 4f + i;
            movement.deathForce = 3f;
            movement.timeBetweenShots = 0.3f;
            // Every ship shares this one bullet prefab.
            movement.bullet = bullet;
            movement.bulletForce = 10f;
        }

        // The tests find this controller by its GameController tag.
        var gameController = new GameObject("GameController") { tag = "GameController" }.AddComponent<GameController>();
        gameController.spawnValues = new Vector2(2.5f, 6f);
        gameController.startWait = 2f;
        gameController.startWaitWave = 2f;
        gameController.waveWait = 4f;
        gameController.asteroids = asteroids;
        gameController.scoreText = scoreText;
        gameController.waveCounterText = waveCounterText;

        // Kept in a field so that Status can print the world's z rotation as turn.
        planet = new GameObject("World");
        var world = planet.AddComponent<World>();
        world.rb2D = planet.AddComponent<Rigidbody2D>();
        world.deathForce = 3f;
        world.WorldsLife = worldsLife;
        world.gameController = gameController;
        world.GameOverMenuUI = gameOverMenu;
        world.GameOverPanel = gameOverPanel;
        world.scoreHigh = scoreHigh;

        var spawner = new GameObject("CharacterSpawner").AddComponent<CharacterSpawner>();
        spawner.Characters = ships;
        spawner.PlayerSpawnPoint = new GameObject("PlayerSpawnPoint").transform;
        // The tests expect the chosen ship at y -4, which is this point.
        spawner.PlayerSpawnPoint.position = new Vector3(0f, -4f, 0f);

        new GameObject("Pause").AddComponent<Pause>().pauseMenuUI = pauseMenu;

        // Gets the same menu, panel, high-score text and controller that World holds.
        var gameOver = new GameObject("GameOver").AddComponent<ifGameover>();
        gameOver.GameOverMenuUI = gameOverMenu;
        gameOver.GameOverPanel = gameOverPanel;
        gameOver.scoreHigh = scoreHigh;
        gameOver.gameController = gameController;
    }

    // A prefab is kept by the scene's scripts, not in the scene
    static GameObject Prefab(string name, string tag)
    {
        var prefab = new GameObject(name) { tag = tag };
        // The GameObject constructor always adds the object to Engine.objects. Removing it here
        // keeps the template out of frames, FindWithTag and InPlay.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    // Applies one command, runs its frames (0.1 s, or S seconds for `wait S`) and returns the status
    // line, or why the command can't be done, changing nothing
    public static string Run(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless. The second word is the name and the
        // last word is the number, so `hit ship 4` gives name ship and number 4, and `wait 2`
        // gives number 2.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "";
        // Invariant culture parses 2.5 with a dot in any locale. With a single word the empty
        // string fails to parse, so hasNumber is false.
        bool hasNumber = float.TryParse(words.Length > 1 ? words[^1] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        // The first asteroid in play is the one that `hit`, `shot` and `edge` act on. other is
        // assigned only inside the case guards below.
        GameObject asteroid = InPlay("asteroid").FirstOrDefault(), other;
        // Five frames of 0.02 s each make the 0.1 s that every command runs.
        int frames = 5;
        // Each case's when clause checks what its command needs. Any unmet need falls to default,
        // which returns before a frame runs, so the scene is left as it was.
        switch (command)
        {
            case "touch" when hasNumber:
                // The frame loop resets touchCount to 0 after the first frame, so the fingers are
                // seen for one frame only.
                Input.touchCount = (int)number;
                break;
            case "press" when Array.IndexOf(buttons, name) >= 0:
                // Marks the button down for the next frame number, which is the first frame of the
                // loop below.
                CrossPlatformInputManager.SetButtonDown(name);
                break;
            // The pattern also needs a CharacterSelection in the scene, so `ship` is refused
            // outside ChooseShip. The cast truncates: 1.7 selects ship 1.
            case "ship" when hasNumber && number >= 0 && number < shipCount && With<CharacterSelection>() is CharacterSelection selection:
                selection.CharacterSelect((int)number);
                break;
            case "steer" when hasNumber:
                CrossPlatformInputManager.SetAxis("Horizontal", number);
                break;
            case "wait" when hasNumber && number >= 0:
                // Counts frames of 0.02 s: wait 2.2 gives 110 frames, and wait 0 still runs one.
                // While timeScale is 0, frames pass but Time.time does not move.
                frames = Math.Max(1, (int)Math.Round(number / 0.02f));
                break;
            // Needs a ship or a world object in the scene. Each side is sent the collision with
            // the other, with opposite velocities, so speed 4 reaches the target as (0, 4) and the
            // asteroid as (0, -4).
            case "hit" when hasNumber && asteroid != null && (other = name == "ship" ? With<shipMovementPhone>()?.gameObject : name == "world" ? With<World>()?.gameObject : null) != null:
                other.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = asteroid, relativeVelocity = new Vector2(0f, number) });
                asteroid.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other, relativeVelocity = new Vector2(0f, -number) });
                break;
            // `shot` pairs the asteroid with the newest bullet in play, and `edge` pairs it with
            // the active boundary. Each side gets the other's Collider2D as a trigger.
            case "shot" or "edge" when asteroid != null && (other = command == "shot" ? InPlay("bullet").LastOrDefault() : GameObject.FindWithTag("boundary")) != null:
                asteroid.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                other.SendMessage("OnTriggerEnter2D", asteroid.GetComponent<Collider2D>());
                break;
            default:
                return needs.TryGetValue(command, out string need) ? command + " needs " + need : "unknown command '" + command + "'; commands: " + string.Join(", ", needs.Keys);
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            Input.touchCount = 0;
        }
        return Status();
    }

    // The status line, read from the scene's own objects
    static string Status()
    {
        // Outside the game scene the status is just the scene name, which the menu tests compare
        // whole.
        string scene = SceneManager.GetActiveScene().name;
        if (scene != "RocketScience")
            return scene;
        // With returns the first shipMovementPhone in scene order. Once none is left, the line
        // says no ship.
        var ship = With<shipMovementPhone>();
        // shots heard is the ship's AudioSource play count, turn is the planet's z angle, and
        // shakes is the camera Animator's trigger count. paused and GAME OVER appear only while
        // their objects are active.
        return scene + " | " + scoreText.text + " | wave '" + waveCounterText.text + "' | ship " + shipLifes.text + " | world " + worldsLife.text
            + " | asteroids " + InPlay("asteroid").Count + " | bullets " + InPlay("bullet").Count
            + (ship == null ? " | no ship" : " | ship at x " + Format(ship.transform.position.x) + ", shots heard " + ship.GetComponent<AudioSource>().plays)
            + " | turn " + Format(planet.transform.rotation.eulerAngles.z) + " | shakes " + camAnim.triggers
            + (pauseMenu.activeSelf ? " | paused" : "") + (gameOverPanel.activeSelf ? " | GAME OVER score " + scoreHigh.text : "");
    }

    /// <summary>
    /// Two decimals with a dot, so 0.5 prints as 0.50 in any locale.
    /// </summary>
    static string Format(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);

    /// <summary>
    /// Matches only objects in Engine.objects, so templates and destroyed objects are left out, but
    /// inactive objects still count.
    /// </summary>
    static List<GameObject> InPlay(string tag) => Engine.objects.FindAll(o => o.tag == tag);

    /// <summary>
    /// The first component of type T across the scene, inactive objects included, or null when
    /// there is none.
    /// </summary>
    static T With<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
}
