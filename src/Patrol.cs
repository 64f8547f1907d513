/*
 * Walks a ground enemy back and forth along a platform and swings at the player when the player is
 * in front of it. Update moves it along its local right axis and turns it round when a downward
 * raycast from groundDetection finds no collider. OnTriggerStay2D runs the swing timer and
 * switches on the separate attackDist hitbox. Each instance adds one to GateScript.numEnemies on
 * Start and takes one off when Update sees isDead.
 */
using UnityEngine;

public class Patrol : MonoBehaviour {

    public float speed;

    private bool moveRight;

    public Transform groundDetection;

    /// <summary>
    /// Holds the hitbox BoxCollider2D that OnTriggerStay2D switches on when a swing finishes.
    /// </summary>
    public GameObject attackDist;

    public float distance = 2f;

    private Animator anim;

    private bool firstTime = true;

    public float time;

    public bool keepMoving;

    public bool startDirRight;

    public bool isDead;

    public AudioClip Death;

    // Use this for initialization
    void Start () {
        GateScript.numEnemies++;
        isDead = false;
        keepMoving = true;

        anim = GetComponent<Animator>();
	}



    public bool sendDir()
    {
        return moveRight;
    }

    // Update is called once per frame
    void Update () {
        // isDead is cleared in the same frame, so each time it is set the enemy count drops by
        // exactly one and the death sound plays once.
        if (isDead)
        {
            GateScript.numEnemies--;
            PlaySound(Death);
            isDead = false;
        }

        if (!keepMoving)  // if we cant control the pgojecti
        {
            return;
        }

        if ((startDirRight == true) && (firstTime == true))
        {
            moveRight = true;
            firstTime = false;
        }
        else if (firstTime == true){
            // A 180 degree turn on y points the local right axis at world left, so the same
            // Translate call then moves the enemy left.
            transform.eulerAngles = new Vector3(0, -180, 0);
            moveRight = false;
            firstTime = false;
        }

        transform.Translate(Vector2.right * speed * Time.deltaTime);//putting translate from later="translate by its local axis"   
        //     translate(float, float, float)
        // puting these to vec2 keeps the z axis from changing
        RaycastHit2D groundInfo = Physics2D.Raycast(groundDetection.position, Vector2.down, distance);
        // No ground within distance below groundDetection means a ledge, so it turns round and
        // flips moveRight to match.
        if (groundInfo.collider==false)
        {
            if (moveRight)
            {
                transform.eulerAngles = new Vector3(0, -180, 0); // when move to right
                moveRight = false;
            } else
            {
                transform.eulerAngles = new Vector3(0, 0, 0); //when move to left
                moveRight = true;
            }
        }
	}

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // While skeletonHit is off, the timer is held at zero and the hitbox kept off, so
            // every swing starts from scratch.
            if(!anim.GetBool("skeletonHit")) 
                { time = 0;
                attackDist.GetComponent<BoxCollider2D>().enabled = false; }

            if (other.transform.position.x > transform.position.x && moveRight)
            {
                    anim.SetBool("skeletonHit", true);
                    time = time + Time.deltaTime;

                    // At 60 frames a second, a swing needs about 96 frames with the player in
                    // front before the hitbox turns on; the timer then restarts for the next
                    // swing.
                    if (time > 1.6)
                {
                    anim.SetBool("skeletonHit", false);
                    attackDist.GetComponent<BoxCollider2D>().enabled = true;
                    anim.SetBool("skeletonHit", false);
                    time = 0;
                    }

            }else if (other.transform.position.x < transform.position.x && !moveRight)
            {
                    anim.SetBool("skeletonHit", true);
                    time = time + Time.deltaTime;

                    if (time > 1.6)
                {
                    anim.SetBool("skeletonHit", false);
                    attackDist.GetComponent<BoxCollider2D>().enabled = true;
                    anim.SetBool("skeletonHit", false);
                    time = 0;
                    }
                
            } else
            {
                time = 0;
                anim.SetBool("skeletonHit", false);
                attackDist.GetComponent<BoxCollider2D>().enabled = false;
            }

        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            anim.SetBool("skeletonHit", false);          
        }            

    }

    private void PlaySound(AudioClip soundName)
    {
        AudioSource audio = GetComponent<AudioSource>();

        if (!audio.isPlaying || audio.clip != soundName)
        {
            audio.clip = soundName;
            audio.Play();
        }
    }
}
