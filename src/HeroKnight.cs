/*
 * Drives the player knight each frame: reads input, sets Rigidbody2D velocity and Animator
 * parameters, and picks sounds by the surface tag last entered. Child Sensor_HeroKnight objects
 * report ground and wall contact. Static fields share state across scenes and scripts: abilities
 * unlocked by the jars, the sconce the sensors report, and the spawn point and ability copy saved
 * at a sconce. One else-if chain handles input, so at most one of attack, roll, jump, double jump,
 * run or idle happens per frame.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class HeroKnight : MonoBehaviour {

    [SerializeField] private float      m_speed = 4.0f;
    [SerializeField] private float      m_jumpForce = 7.5f;
    [SerializeField] private float      m_rollForce = 6.0f;
    [SerializeField] private bool       m_noBlood = false;
    [SerializeField] private GameObject m_slideDust;

    private Animator            m_animator;
    private Rigidbody2D         m_body2d;
    private Sensor_HeroKnight   m_groundSensor;
    private Sensor_HeroKnight   m_wallSensorR1;
    private Sensor_HeroKnight   m_wallSensorR2;
    private Sensor_HeroKnight   m_wallSensorL1;
    private Sensor_HeroKnight   m_wallSensorL2;
    private bool                m_isWallSliding = false;
    private bool                m_grounded = false;
    /// <summary>
    /// When true, Update holds a grounded idle pose and skips all input and sound handling.
    /// </summary>
    public static bool           stopMovement;
    private bool                m_rolling = false;
    public int m_facingDirection = 1;
    private int                 m_currentAttack = 0;
    private float               m_timeSinceAttack = 0.0f;
    private float               m_delayToIdle = 0.0f;
    private float               m_rollDuration = 8.0f / 14.0f;
    private float               m_rollCurrentTime;
    
    public static bool WallJumpEnabled;
    public static bool DoubleJumpEnabled;
    public static bool PathWayEnabled;
    /// <summary>
    /// Grants one extra jump in the air; it is refilled on landing and while wall sliding, and
    /// spent by the double jump.
    /// </summary>
    public bool DoubleJumpAvailable;
    public static Vector3 SpawnPoint;
    public static string SpawnSceneName;
    /// <summary>
    /// One flag per save sconce, indexed by the scene it stands in (0 TutorialScene through 4
    /// OutsideScene).
    /// </summary>
    public static bool[] SconceActive = new bool[5];
    public static bool WallJumpSave;
    public static bool DoubleJumpSave;
    public static GameObject SconceTouched;
    public static bool TouchingSconce;
    
    //Sounds
    [SerializeField] AudioClip Jump;
    [SerializeField] AudioClip Attack;
    [SerializeField] AudioClip WalkGrass;
    [SerializeField] AudioClip LandGrass;
    [SerializeField] AudioClip WalkStone;
    [SerializeField] AudioClip LandStone;
    [SerializeField] AudioClip WalkWood;
    [SerializeField] AudioClip LandWood;
    [SerializeField] AudioClip Death;
    
    private bool isGrass;
    private bool isWood;
    private bool isStone;

    public static bool isDead;
    public static bool isAttack;
    /// <summary>
    /// Counted in frames, not seconds: Update adds one each frame and an attack resets it to zero,
    /// so footsteps resume about 100 frames after an attack.
    /// </summary>
    public static float timeSinceAttack;
    // Use this for initialization
    void Start ()
    {
        // Only the sign of facingDir is used; it is normalized to 1 or -1 and the sprite is
        // flipped to match.
        m_facingDirection = MainCameraStart.facingDir;
        if (m_facingDirection > 0)
        {
            GetComponent<SpriteRenderer>().flipX = false;
            m_facingDirection = 1;
        }
        else if (m_facingDirection < 0)
        {
            GetComponent<SpriteRenderer>().flipX = true;
            m_facingDirection = -1;
        }
        m_animator = GetComponent<Animator>();
        m_body2d = GetComponent<Rigidbody2D>();
        m_groundSensor = transform.Find("GroundSensor").GetComponent<Sensor_HeroKnight>();
        m_wallSensorR1 = transform.Find("WallSensor_R1").GetComponent<Sensor_HeroKnight>();
        m_wallSensorR2 = transform.Find("WallSensor_R2").GetComponent<Sensor_HeroKnight>();
        m_wallSensorL1 = transform.Find("WallSensor_L1").GetComponent<Sensor_HeroKnight>();
        m_wallSensorL2 = transform.Find("WallSensor_L2").GetComponent<Sensor_HeroKnight>();
    }
	
	// Update is called once per frame
	void Update () 
	{
	    // Plays the death sound once and then clears the flag. This runs before the Rigidbody2D
	    // check, so the sound plays even when the body is gone.
	    if (isDead)
	    {
	        PlaySound(Death);
	        isDead = false;
	    }

        if (!GetComponent<Rigidbody2D>())
            return;
        
		if(stopMovement)
		{
		    m_animator.SetBool("Grounded", true);
		    m_animator.SetInteger("AnimState", 0);
		    return;
        }
		m_timeSinceAttack += Time.deltaTime;
        // Increase timer that checks roll duration
        if(m_rolling)
            m_rollCurrentTime += Time.deltaTime;

        // Disable rolling if timer extends duration
        if(m_rollCurrentTime > m_rollDuration)
            m_rolling = false;

        //Check if character just landed on the ground
        if (!m_grounded && m_groundSensor.State())
        {
            DoubleJumpAvailable = true;
            m_grounded = true;
            m_animator.SetBool("Grounded", m_grounded);
            // Only one surface flag is true at a time, so at most one landing sound plays; none
            // plays before any surface trigger has been entered.
            if (m_grounded && isGrass)
            {
                PlaySound(LandGrass);
            }
            if (m_grounded && isWood)
            {
                PlaySound(LandWood);
            }
            if (m_grounded && isStone)
            {
                PlaySound(LandStone);
            }
        }

        //Check if character just started falling
        if (m_grounded && !m_groundSensor.State())
        {
            m_grounded = false;
            m_animator.SetBool("Grounded", m_grounded);
        }

        // -- Handle input and movement --
        float inputX = Input.GetAxis("Horizontal");

        // Swap direction of sprite depending on walk direction
        if (inputX > 0)
        {
            GetComponent<SpriteRenderer>().flipX = false;
            m_facingDirection = 1;
        }
            
        else if (inputX < 0)
        {
            GetComponent<SpriteRenderer>().flipX = true;
            m_facingDirection = -1;
        }

        // Move
        if (!m_rolling)
        {
            // Horizontal velocity comes straight from the axis, so full right input gives 4 units
            // per second with the default m_speed, while vertical velocity is kept.
            m_body2d.velocity = new Vector2(inputX * m_speed, m_body2d.velocity.y);
            // Footsteps need ground contact and nonzero horizontal speed. On the frame after an
            // attack the attack clip is requested instead, and walking sounds wait until
            // timeSinceAttack reaches 100.
            if (m_grounded && m_body2d.velocity.x != 0 && isGrass)
            {
                if (isAttack)
                {
                    PlaySound(Attack);
                }

                if (!isAttack && timeSinceAttack >= 100)
                {
                    PlaySound(WalkGrass);
                }
            }
            if (m_grounded && m_body2d.velocity.x != 0 && isWood)
            {
                if (isAttack)
                {
                    PlaySound(Attack);
                }

                if (!isAttack && timeSinceAttack >= 100)
                {
                    PlaySound(WalkWood);
                }
            }
            if (m_grounded && m_body2d.velocity.x != 0 && isStone)
            {
                if (isAttack)
                {
                    PlaySound(Attack);

                }

                if (!isAttack && timeSinceAttack >= 100)
                {
                    PlaySound(WalkStone);
                }
            }
        }
            

        // Cleared every frame, so the attack branch of the footstep checks only runs on the frame
        // right after an attack.
        isAttack = false;

        //Set AirSpeed in animator
        m_animator.SetFloat("AirSpeedY", m_body2d.velocity.y);

        // Wall Slide
        m_isWallSliding = (m_wallSensorR1.State()  || m_wallSensorL1.State()) ;
        // Only the upper wall sensors decide sliding; R2 and L2 serve as dust spawn points.
        m_animator.SetBool("WallSlide", m_isWallSliding);
        if (m_isWallSliding)
        {
            DoubleJumpAvailable = true;   
            
        }

        // Sensor_HeroKnight sets SconceTouched and TouchingSconce when a sensor enters a Sconce
        // trigger. Pressing E replaces the prompt text, and the sensor restores it on exit.
        if (TouchingSconce && Input.GetKeyDown("e"))
        {
            SconceTouched.GetComponent<SconceScript>().Prompt.transform.GetChild(0).GetComponent<Text>().text =
                "Game Saved";
            // The scene name picks the SconceActive slot; a sconce in any other scene still saves
            // the spawn but sets no flag.
            if (SceneManager.GetActiveScene().name == "TutorialScene")
            {
                SconceActive[0] = true;
            }
            else if (SceneManager.GetActiveScene().name == "InsideScene1")
            {
                SconceActive[1] = true;

            }
            else if (SceneManager.GetActiveScene().name == "UpTopScene2")
            {
                SconceActive[2] = true;

            }
            else if (SceneManager.GetActiveScene().name == "BossTransitionScene")
            {
                SconceActive[3] = true;

            }
            else if (SceneManager.GetActiveScene().name == "OutsideScene")
            {
                SconceActive[4] = true;

            }

            SpawnSceneName = SceneManager.GetActiveScene().name;
            SpawnPoint = SconceTouched.transform.position;
            WallJumpSave = WallJumpEnabled;
            DoubleJumpSave = DoubleJumpEnabled;
        }

        // An attack needs more than 0.25 seconds since the last one and no roll in progress.
        if ((Input.GetMouseButtonDown(0) || Input.GetKeyDown(",")) && m_timeSinceAttack > 0.25f && !m_rolling)
        {
            PlaySound(Attack);
            timeSinceAttack = 0;
            isAttack = true;
            // The combo steps 1, 2, 3, then 1 again. Attacks 0.5 seconds apart give Attack1,
            // Attack2, Attack3, Attack1, but a gap over 1 second restarts at Attack1.
            m_currentAttack++;

            // Loop back to one after third attack
            if (m_currentAttack > 3)
                m_currentAttack = 1;

            // Reset Attack combo if time since last attack is too large
            if (m_timeSinceAttack > 1.0f)
                m_currentAttack = 1;

            PlayerAttackScript.attackTrue = true;
            // Call one of three attack animations "Attack1", "Attack2", "Attack3"
            m_animator.SetTrigger("Attack" + m_currentAttack);

            // Reset timer
            m_timeSinceAttack = 0.0f;           
        }

        // Roll
        else if ((Input.GetKeyDown("left shift"))  && !m_rolling && !m_isWallSliding)
        {
            m_rolling = true;
            m_rollCurrentTime = 0.0f;
            m_animator.SetTrigger("Roll");
            // Roll speed replaces horizontal velocity once. While m_rolling is set, the move step
            // above is skipped, so input cannot override the roll until it ends.
            m_body2d.velocity = new Vector2(m_facingDirection * m_rollForce, m_body2d.velocity.y);
        }

        //Jump
        else if ((Input.GetKeyDown("space") && (m_grounded || (m_isWallSliding && WallJumpEnabled)) && !m_rolling))
        {
            // Reached when grounded, or when wall sliding with wall jump unlocked; otherwise a
            // space press falls through to the double jump check.
            m_animator.SetTrigger("Jump");
            m_grounded = false;
            m_animator.SetBool("Grounded", m_grounded);
            m_body2d.velocity = new Vector2(m_body2d.velocity.x, m_jumpForce);
            // Keeps the ground sensor from reporting contact for 0.2 seconds, so the landing check
            // does not fire as the knight leaves the ground.
            m_groundSensor.Disable(0.2f);
            PlaySound(Jump);
        }

        //Double Jump
        else if (Input.GetKeyDown("space") && DoubleJumpAvailable && DoubleJumpEnabled)
        {
            DoubleJumpAvailable = false;
            m_animator.SetTrigger("Jump");
            m_grounded = false;
            m_animator.SetBool("Grounded", m_grounded);
            m_body2d.velocity = new Vector2(m_body2d.velocity.x, m_jumpForce);
            m_groundSensor.Disable(0.2f);
            PlaySound(Jump);
        }
        // Run
        else if (Mathf.Abs(inputX) > Mathf.Epsilon)
        {
            // Reset timer
            m_delayToIdle = 0.05f;
            m_animator.SetInteger("AnimState", 1);
        }
        // Idle
        else
        {
            // Prevents flickering transitions to idle
            m_delayToIdle -= Time.deltaTime;
            if(m_delayToIdle < 0)
                m_animator.SetInteger("AnimState", 0);
        }
        timeSinceAttack++;
    }

    
    // Animation Events
    // Called in slide animation.
    void AE_SlideDust()
    {
        Vector3 spawnPosition;

        // Animation event from the slide animation. Dust spawns at the lower wall sensor on the
        // facing side and is mirrored by setting its x scale to the facing direction.
        if (m_facingDirection == 1)
            spawnPosition = m_wallSensorR2.transform.position;
        else
            spawnPosition = m_wallSensorL2.transform.position;

        if (m_slideDust != null)
        {
            // Set correct dust spawn position
            GameObject dust = Instantiate(m_slideDust, spawnPosition, gameObject.transform.localRotation);
            // Turn dust in correct direction
            dust.transform.localScale = new Vector3(m_facingDirection, 1, 1);
        }
    }

    public void PlaySound(AudioClip soundName)
    {
        // One AudioSource plays every clip, so a new clip cuts off the current one. The same clip
        // already playing is not restarted, which lets per-frame footstep calls finish the clip.
        AudioSource SFX = GetComponent<AudioSource>();
        if (SFX.isPlaying == false || SFX.clip != soundName)
        {
            SFX.clip = soundName;
            SFX.Play();
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        // Sets exactly one surface flag from the trigger's tag. Other tags and leaving a surface
        // leave the flags as they are, so the last surface entered decides the sounds.
        if (other.tag == "Grass")
        {
            isGrass = true;
            isWood = false;
            isStone = false;

        }
        if (other.tag == "Wood")
        {
            isWood = true;
            isGrass = false;
            isStone = false;
        }
        if (other.tag == "Stone")
        {
            isStone = true;
            isGrass = false;
            isWood = false;

        }
    }
}
