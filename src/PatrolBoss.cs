/*
 * Drives a boss that patrols like a ground enemy until the player enters its trigger, then faces
 * the player, slides toward them and kills them after a 1.6 second wind-up in range.
 * OnTriggerStay2D sets agro, which halts the patrol in Update, and runs the attack.
 * OnTriggerExit2D hands control back through setAnimFalse and the SetAgro coroutine. A kill ends
 * in Respawn, which reloads the spawn scene and has MainCameraStart create a new hero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PatrolBoss : MonoBehaviour {

    public float speed;

    private bool moveRight;

    public Transform groundDetection;

    public float distance = 2f;

    private Animator anim;

    private bool firstTime = true;

    public float time;

    public bool keepMoving;

    public bool startDirRight;

    public bool agro;

    /// <summary>
    /// Compared with the horizontal gap as a float: a player 3 units away is in range, one 4 units
    /// away is not.
    /// </summary>
    public int attackDist = 4;

    public GameObject mainCamera;
    public GameObject Light;

    public int health;

    public bool setAnimFalse;

    public AudioClip Death;

    /// <summary>
    /// Static, so every PatrolBoss shares it; the first instance whose Update sees it plays the
    /// death sound and clears it for all of them.
    /// </summary>
    public static bool isDead;

    // Use this for initialization
    void Start () {
        health = 2;
        agro = false;
        keepMoving = true;

        anim = GetComponent<Animator>();
	}
    public bool sendDir()
    {
        return moveRight;
    }

    // Update is called once per frame
    void Update()
    {
        if (isDead)
        {
            PlaySound(Death);
            isDead = false;
        }
        


        if (setAnimFalse == true)//used to make the animation for death finish before it turns off the bools
        {
            anim.SetBool("skeletonHit", false);
            setAnimFalse = false;
            StartCoroutine(SetAgro());
        }
        // The wind-up only builds while skeletonHit is on, so any frame without the attack
        // animation restarts it from zero.
        if (anim.GetBool("skeletonHit") == false)
        {
            time = 0f;
        }

        if (!keepMoving)  // if we cant control the pgojecti
        {
            return;
        }

        // agro is set again on every frame the player stays in the trigger, so the patrol stays
        // paused as long as the player is inside.
        if (agro)
        {
            return;//dont move if attacking
        }
        else if (!agro)
        {
            

            if ((startDirRight == true) && (firstTime == true))
            {
                moveRight = true;
                firstTime = false;
            }
            else if (firstTime == true)
            {
                transform.eulerAngles = new Vector3(0, -180, 0);
                moveRight = false;
                firstTime = false;
            }

            transform.Translate(Vector2.right * speed * Time.deltaTime);//putting translate from later="translate by its local axis"   
                                                                        //     translate(float, float, float)
                                                                        // puting these to vec2 keeps the z axis from changing
            RaycastHit2D groundInfo = Physics2D.Raycast(groundDetection.position, Vector2.down, distance);//check if approach ground
            if (groundInfo.collider == false)
            {
                if (moveRight)
                {
                    transform.eulerAngles = new Vector3(0, -180, 0); // when move to right
                    moveRight = false;
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0); //when move to left
                    moveRight = true;
                }
            }

        }


    }//update
    
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {

            agro = true;

            // Facing is set before the range checks, so moveRight always matches the player's side
            // and at most one attack branch runs; when both x values are equal, neither runs.
            if(other.transform.position.x < transform.position.x)
            {
                transform.eulerAngles = new Vector3(0, -180, 0); // when move to right
                moveRight = false;
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0); //when move to left
                moveRight = true;
            }

            

            // Only x changes, by at most 1.2 units a second, so the boss closes in without leaving
            // its own height.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(other.transform.position.x, transform.position.y, transform.position.z), 1.2f*Time.deltaTime);//(Scary potential vector bug in docs)make player stop instead of flinching when close enough to attack
            if ((other.transform.position.x > transform.position.x) && (moveRight == true))//if player to the right
            {
                if((other.transform.position.x - transform.position.x) < attackDist)
                {
                    anim.SetBool("skeletonHit", true); //start anim for attacking

                    // The check comes before the timer grows, so the kill fires on the first frame
                    // that starts with at least 1.6 s stored.
                    if (time >= 1.6f)//time for attack to happen
                    {
                        HeroKnight.isDead = true;
                        anim.SetBool("skeletonHit", false); //player dead depending on movement
                        // The hero is disabled and loses its Rigidbody2D, and its object is
                        // destroyed 2 s later; Respawn waits 3 s, so the reload comes after that.
                        other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        other.gameObject.GetComponent<PlayerAttackScript>().enabled = false;
                        other.gameObject.GetComponent<Animator>().SetBool("WallSlide", false);
                        other.gameObject.GetComponent<Animator>().SetTrigger("Death");
                        Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                        Destroy(other.gameObject, 2.0f);
                        StartCoroutine(Respawn());

                    }
                    time = time + Time.deltaTime;

                }
                else
                {
                    anim.SetBool("skeletonHit", false);
                    time = 0;
                }

            }else if((other.transform.position.x < transform.position.x) && (moveRight == false))
            {
                if ((transform.position.x - other.transform.position.x) < attackDist)
                {
                    anim.SetBool("skeletonHit", true); // second part for left attack

                    if (time >= 1.6f)
                    {
                        HeroKnight.isDead = true;
                        anim.SetBool("skeletonHit", false);
                        other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        other.gameObject.GetComponent<PlayerAttackScript>().enabled = false;
                        other.gameObject.GetComponent<Animator>().SetBool("WallSlide", false);
                        other.gameObject.GetComponent<Animator>().SetTrigger("Death");
                        Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                        Destroy(other.gameObject, 2.0f);
                        StartCoroutine(Respawn());

                    }
                    time = time + Time.deltaTime;

                }
                else
                {
                    anim.SetBool("skeletonHit", false);
                    time = 0;
                }
            }

        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // On its next run, Update sees setAnimFalse, clears skeletonHit again and starts
            // SetAgro, which clears agro once more 0.1 s later.
            setAnimFalse = true;//apply to update
            anim.SetBool("skeletonHit", false);
            time = 0;
            agro = false;

        }

    }//onexit



    /// <summary>
    /// Runs on the boss, so, like any Unity coroutine, it only reaches the reload if this object
    /// stays active through the 3 s wait.
    /// </summary>
    IEnumerator Respawn()
    {
        anim.SetBool("skeletonHit", false);
        time = 0;//immediatly stop attack

        yield return new WaitForSeconds(3.0f);

        // With no saved spawn scene, nothing is reloaded, but setFirstTrue still runs, so
        // MainCameraStart creates a hero at its current static Position.
        if(HeroKnight.SpawnSceneName != null)
        {
            SceneManager.LoadScene(HeroKnight.SpawnSceneName);
            MainCameraStart.Position = HeroKnight.SpawnPoint;
        }
        // setFirstTrue sets a static flag, so the next MainCameraStart Update instantiates the
        // hero prefab at MainCameraStart.Position.
        mainCamera.GetComponent<MainCameraStart>().setFirstTrue();
        Light.GetComponent<KnightPosLight>().GetComponent<BoxCollider2D>().enabled = true;//not needed
    }
    IEnumerator SetAgro()
    {
        yield return new WaitForSeconds(0.1f);//so that boss doesnt face player immediatly after playing death anim
        agro = false;
    }

    private void PlaySound(AudioClip soundName)
    {
        AudioSource audio = GetComponent<AudioSource>();

        // The clip restarts only when nothing is playing or a different clip is loaded, so repeat
        // calls with the clip already playing do not cut it off.
        if (!audio.isPlaying || audio.clip != soundName)
        {
            audio.clip = soundName;
            audio.Play();
        }
    }
}
