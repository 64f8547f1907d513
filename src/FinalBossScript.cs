using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalBossScript : MonoBehaviour
{

    public float speed;

    private bool moveRight;

    public Transform groundDetection;

    public float distance = 2f;

    private Animator anim;

    public bool firstTime = true;

    public float time;

    public bool keepMoving;

    public bool startDirRight;

    public bool agro;

    public float attackDist;

    public GameObject mainCamera;
    public GameObject Light;

    public int health;

    public bool setAnimFalse;

    public float spawnTime;//time between teleports next to the player

    public float width;
    public float height;
    
    public float maxTime;

    public float minTime;

    public float curTime;

    public AudioClip Death, Hit, Tp;

    public static bool isDead, isHit, isTp;

    public Transform PlayerPos;

    private float xPos;

    // Use this for initialization
    void Start()
    {
        maxTime = 1.5f;
        minTime = .5f;
        health = 4;//number of hits before it dies
        agro = false;
        keepMoving = true;

        anim = GetComponent<Animator>();
        height = 2f * Camera.main.orthographicSize;
        width = height * Camera.main.aspect/2;
        spawnTime = Random.Range(minTime,maxTime);
        GateScript.numEnemies++;
        attackDist = 2.5f;

    }
    public bool sendDir()
    {
        return moveRight;
    }

    // Update is called once per frame
    void Update()
    {
        if (isHit)
        {
            PlaySound(Hit);
            isHit = false;
        }
        if (isDead)
        {
            PlaySound(Death);
            isDead = false;
        }

        if(isTp)
        {
            PlaySound(Tp);
            isTp = false;
        }
        if (setAnimFalse == true)//used to make the animation for death finish before it turns off the bools
        {
            anim.SetBool("AttackBool", false);
            setAnimFalse = false;
            StartCoroutine(SetAgro());
        }
        if(GetComponent<Animator>().GetBool("TakeHitBool"))
        {
            anim.SetBool("AttackBool", false);
        }
        changePosFunction();

        if (!keepMoving)  // if we cant control the pgojecti
        {
            return;
        }

        if(agro)
        {
            return;//dont move if attacking
        }
        else if(!agro)
        {
            curTime = 0;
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
            PlayerPos = other.gameObject.transform;
        }
        if (other.tag == "Player" && (GetComponent<Animator>().GetBool("TakeHitBool") == false))
        {

            agro = true;

            if (other.transform.position.x < transform.position.x)//player to the left on screen
            {
                transform.eulerAngles = new Vector3(0, -180, 0); // when move to right
                moveRight = false;
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0); //when move to left
                moveRight = true;
            }

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(other.transform.position.x, transform.position.y, transform.position.z), 1.2f * Time.deltaTime);//(Scary potential vector bug in docs)make player stop instead of flinching when close enough to attack
            if ((other.transform.position.x >= transform.position.x) && (moveRight == true))//if player to the right
            {
                if ((other.transform.position.x - transform.position.x) < attackDist)
                {
                    anim.SetBool("AttackBool", true); //start anim for attacking

                    if (time >= 1.6f)//time for attack to happen
                    {
                        HeroKnight.isDead = true;
                        anim.SetBool("AttackBool", false); //player dead depending on movement
                        other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        other.gameObject.GetComponent<PlayerAttackScript>().enabled = false;
                        other.gameObject.GetComponent<Animator>().SetBool("WallSlide", false);
                        other.gameObject.GetComponent<Animator>().SetTrigger("Death");
                        Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                        Destroy(other.gameObject, 2.0f);
                        health = 3;//refresh health so that when player respawns it has health left
                        StartCoroutine(Respawn());

                    }
                    time = time + Time.deltaTime;

                }
                else
                {
                    anim.SetBool("AttackBool", false);
                    time = 0;
                }

            }
            else if ((other.transform.position.x <= transform.position.x) && (moveRight == false))
            {
                if ((transform.position.x - other.transform.position.x) < attackDist)
                {
                    anim.SetBool("AttackBool", true); // second part for left attack

                    if (time >= 1.6f)
                    {
                        HeroKnight.isDead = true;
                        anim.SetBool("AttackBool", false);
                        other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        other.gameObject.GetComponent<PlayerAttackScript>().enabled = false;
                        other.gameObject.GetComponent<Animator>().SetBool("WallSlide", false);
                        other.gameObject.GetComponent<Animator>().SetTrigger("Death");
                        Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                        Destroy(other.gameObject, 2.0f);
                        health = 3;
                        StartCoroutine(Respawn());

                    }
                    time = time + Time.deltaTime;

                }
                else
                {
                    anim.SetBool("AttackBool", false);
                    time = 0;
                }
            }

        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            setAnimFalse = true;//apply to update
            anim.SetBool("AttackBool", false);
            time = 0;
            agro = false;

        }

    }//onexit

    public void changePosFunction()
    {
        if((curTime >= spawnTime) && agro)// spawns the boss near the player but makes it keep moving in its initial direction eg going left if knight was left
        {
            spawnTime = Random.Range(minTime,maxTime);//change spawn time length
            curTime = 0;
            
            if(moveRight)
            {
                if(!((PlayerPos.transform.position.x + 2) >= (width - 1)))//right bound
                {
                    xPos = Random.Range(PlayerPos.transform.position.x + 1, PlayerPos.transform.position.x + 2);
                    while(xPos< -width || xPos>width)//out of bounds of screen
                    {
                        xPos = Random.Range(PlayerPos.transform.position.x + 1, PlayerPos.transform.position.x + 2);
                    }
                    isTp = true;
                    transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
                }
            }
            else if(!moveRight)
            {
                if(!((PlayerPos.transform.position.x - 2) <= (-width +1)))//left bound
                {
                    xPos = Random.Range(PlayerPos.transform.position.x -2, PlayerPos.transform.position.x - 1);
                    while(xPos< -width || xPos > width)//out of bounds of screen
                    {
                        xPos = Random.Range(PlayerPos.transform.position.x - 2, PlayerPos.transform.position.x - 1);
                    }
                    isTp = true;
                    transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
                }
            }
        }
        curTime = curTime + Time.deltaTime;
    }
    IEnumerator Respawn()
    {
        anim.SetBool("AttackBool", false);
        time = 0;//immediatly stop attack

        yield return new WaitForSeconds(3.0f);

        if (HeroKnight.SpawnSceneName != null) //cehck if you entered the final boss scene then respawn accordingly
        {
            SceneManager.LoadScene(HeroKnight.SpawnSceneName);
            MainCameraStart.Position = HeroKnight.SpawnPoint;
            HeroKnight.WallJumpEnabled = HeroKnight.WallJumpSave;
            HeroKnight.DoubleJumpEnabled = HeroKnight.DoubleJumpSave;
        }
        else
        {
            SceneManager.LoadScene("TutorialScene");
            MainCameraStart.Position = new Vector3(0, 0, 0);
            HeroKnight.WallJumpEnabled = false;
            HeroKnight.DoubleJumpEnabled = false;
        }
        mainCamera.GetComponent<MainCameraStart>().setFirstTrue();
        Light.GetComponent<KnightPosLight>().GetComponent<BoxCollider2D>().enabled = true;
    }
    IEnumerator SetAgro()
    {
        yield return new WaitForSeconds(0.1f);//so that boss doesnt face player immediatly after playing death anim
        agro = false;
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
}//class
