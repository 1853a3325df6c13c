using UnityEngine;

public class asteroidMoving : MonoBehaviour {
    public float maxThrust;
    public float maxTorque;
    public Rigidbody2D rb;
    public GameController gameController;
    public int scoreValue;
    public GameObject explosion;
    public shake ShakeSC;

    // Use this for initialization
    private void Start () {
        ShakeSC = GameObject.FindGameObjectWithTag("ScreenShake").GetComponent<shake>();
        // A random push on each axis in [-maxThrust, maxThrust]. This adds to any force applied by
        // whatever spawned the asteroid.
        Vector2 thrust = new Vector2(Random.Range(-maxThrust, maxThrust), Random.Range(-maxThrust, maxThrust));
        float torque = Random.Range(-maxTorque, maxTorque);
        rb.AddForce(thrust);
        rb.AddTorque(torque);
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        // The tagged GameController is only a fallback when none was assigned in the Inspector. If
        // both are missing, gameController stays null.
        if (gameController == null && gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        if (gameController == null)
        {
            Debug.Log("Cannot find Game controller script");
        }

    }

    //In unity, when mark down OnTriggerEnter, it means that when two of the game objects have a collider and one has a trigger
    //it will call onTriggerEnter 2d or 3d, depending on if its a 2D or 3D trigger.
    //the triggers allow objects ot collide with another without impedance
    //"Other" means the second collider dected.
    //checks to see if your tag says "boundary"
    //if they do, nothing happens.
    // destoryes the gameo bject the script is on and destroyes the other objectwith the other being the collision
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Touching a boundary trigger is ignored. Any other trigger contact scores, then destroys
        // both objects.
        if (other.tag == "boundary")
        {
            return;
        }

        // Score is added before this object is destroyed.
        gameController.AddScore(scoreValue);
        Instantiate(explosion, transform.position, transform.rotation);
        ShakeSC.CamShake();
        Destroy(other.gameObject);
        Destroy(gameObject);

    }
}
