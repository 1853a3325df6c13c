using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class shipMovementPhone : MonoBehaviour {

    private float moveHorizontal;
    public float maxVelocity = 5f;
    private Rigidbody2D rb;
    private GameObject gm;
    public float deathForce;
    private float timestamp;
    public float timeBetweenShots = 0.05f;
    public GameObject bullet;
    public Text shipLifes;
    public float bulletForce;
    /// <summary>
    /// Static, so one count is shared by every ship and visible to other scripts. Start resets it
    /// to 3.
    /// </summary>
    public static int respawn;
    private shake ShakeSC; 
    


    // Use this for initialization
    void Start () {
        ShakeSC = GameObject.FindGameObjectWithTag("ScreenShake").GetComponent<shake>();
        rb = GetComponent<Rigidbody2D>();
        respawn = 3;
        gm = gameObject;
        // The life label is the first object found with the "text" tag.
        shipLifes = GameObject.FindGameObjectWithTag("text").GetComponent<Text>();
        UpdateLife();
    }
	
	// Update is called once per frame
	void Update () {

        // Input is read every frame but applied in FixedUpdate.
        moveHorizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        //if time.time which is the running time that start, if it is Greater than or equal to timestamp
        //which is 0, and if inputManager get button Fire1, call the Shoot Method and 
        if (Time.time >= timestamp && CrossPlatformInputManager.GetButtonDown("Fire1"))
        {
            Shoot();
        }
	}

    void FixedUpdate ()
    {
        //vector 2 variable that uses the moveHorizontal axis, as define din the inputmanager
        //then velocity takes the movement variable and multiplies by maxvelocity which is determined above (as a public variable)
        //it essentially allows you to edit the  movement adn the max
        Vector2 movement = new Vector2(moveHorizontal, 0);
        // Velocity is overwritten every physics step. With axis 0.5 and maxVelocity 5, x speed is
        // 2.5 and y is always 0.
        rb.velocity = movement * maxVelocity;
    }

        //The way this function is set up, it instantiates a bullet, sets it for destruction (WITH A TIMER), adn defines it's location
        //at the ship's own position and rotation
    public void Shoot()
    {     
        GameObject shot = Instantiate(bullet, transform.position, transform.rotation);
        // The ship needs an AudioSource component for the shot sound.
        AudioSource audio = GetComponent<AudioSource>();
        audio.Play();
        shot.GetComponent<Rigidbody2D>().AddRelativeForce(Vector2.up * bulletForce);
        // Firing at 10.00 with a 0.05 gap allows the next shot at 10.05.
        timestamp = Time.time + timeBetweenShots;
        // Each bullet is removed after 2.5 seconds whether or not it hit anything.
        Destroy(shot, 2.5f);
    }
    
    //physics functions require colliders 
    //onCollision 2dEnter is a physics 2d function that when something hits something else it looks at the object and determines its relative force.
    //if the relative force of that object is higher than that predefined in the deathForce, it destroys the other object. 
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //if the other object has a tag of boundary, return as to not do anything. 
        if(collision.gameObject.CompareTag("boundary"))
        {
            // Boundary contacts never cost a life.
            return;
        }

        //if the raltive velocity of the other object is larger than the death force, the other object is Destoryed.
        if (collision.relativeVelocity.magnitude > deathForce)
        {
            // Slower contacts just bounce. Only hits above deathForce destroy the other object and
            // cost a life.
            Destroy(collision.gameObject);
            // respawn starts at 3 and only decreases, so this holds on every hit.
            if (respawn <= 3)
            {
                
                ShakeSC.CamShake();
                respawn = respawn - 1;
                UpdateLife();
                // At zero lives the ship destroys itself. ifGameover reacts once no
                // "spaceship"-tagged object remains.
                if (respawn == 0)
                {
                    ShakeSC.CamShake();
                    Destroy(gameObject);
                }
            }
        }


    }

    void UpdateLife()
    {
        shipLifes.text = "x " + respawn;
    }
}
