/*
 * Resolves the player's melee hits. Each frame Update checks whether the Animator's base layer is
 * in an attack state and stores the result in curAttack. While that flag is set, OnTriggerStay2D
 * examines every collider overlapping the player's trigger. Objects tagged "Enemy" that carry
 * PatrolBoss or Patrol die in one hit if they stand within 3 units on the side the HeroKnight
 * faces. Objects tagged "Boss" that carry FinalBossScript lose one health per accepted hit, or die
 * once their health is already at or below zero. Boss hits are limited by the static attackTrue
 * and the boss Animator's TakeHitBool, which SetState clears half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttackScript : MonoBehaviour
{
    public bool callOnce = true;
    /// <summary>
    /// True only while layer 0 of this object's Animator is in Attack1, Attack2 or Attack3. It is
    /// recomputed every frame, so contacts count as hits only during those states.
    /// </summary>
    private bool curAttack;
    /// <summary>
    /// Static, so one value is shared by every instance and any scene. It must be true for a boss
    /// hit to count, and each accepted boss hit or boss kill sets it to false. In this class it
    /// becomes true again only in Start.
    /// </summary>
    public static bool attackTrue;
    // Start is called before the first frame update
    void Start()
    {
        // Runs whenever this component starts, so boss damage is re-enabled each time the player
        // object is created, for example on a scene load.
        attackTrue = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The state names must match the Animator controller exactly. Any other state on layer 0
        // clears curAttack, so contacts outside those animations do nothing.
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attack1")
            || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attack2")
            || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attack3"))
        {
            curAttack = true;
        }
        else
        {
            curAttack = false;
            callOnce = true;
        }
    }
    /// <summary>
    /// Unity calls this for each overlapping collider on every physics step while contact lasts.
    /// Without the guards below, one swing could hit the same target many times. The enemy kill
    /// paths stop that by disabling the target's colliders; the boss path relies on attackTrue and
    /// TakeHitBool.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (curAttack == true)
        {
            callOnce = false;
            if (other.tag == "Enemy")
            {
                // PatrolBoss is tested first. The Patrol branches below are reached only for
                // enemies without a PatrolBoss component.
                if (other.gameObject.GetComponent<PatrolBoss>())
                {
                    // The enemy must be strictly to the right, less than 3 units away, with the
                    // hero facing right (m_facingDirection > 0). Example: player x 0, enemy x 2.5,
                    // facing 1 gives a hit; an enemy at exactly x 3.0 fails the strict comparison.
                    if (other.transform.position.x > transform.position.x && other.transform.position.x - transform.position.x < 3.0f && this.GetComponent<HeroKnight>().m_facingDirection > 0)
                    {
                        // PatrolBoss.isDead is static, so it is set for the whole class rather
                        // than for this one object.
                        PatrolBoss.isDead = true;
                        // The object is destroyed after a 5 second delay. Its colliders are
                        // switched off at once, so it stops re-entering this method during that
                        // time, and the Animator is switched from the hit flag to the death flag.
                        Destroy(other.gameObject, 5.0f);
                        other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        other.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                        other.gameObject.GetComponent<PatrolBoss>().keepMoving = false;
                        other.gameObject.GetComponent<Animator>().SetBool("skeletonHit", false);
                        other.gameObject.GetComponent<Animator>().SetBool("skeletonDeath", true);
                        // Only in the scene named "BossScene": sets static flags on BossMainCamera
                        // and HeroKnight and hands the camera this player's transform.
                        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "BossScene")
                        {
                            BossMainCamera.isDead = true;
                            HeroKnight.stopMovement = true;
                            BossMainCamera.PlayerPos = transform;
                        }
                    }
                    else if (other.transform.position.x < transform.position.x && transform.position.x - other.transform.position.x < 3.0f && this.GetComponent<HeroKnight>().m_facingDirection < 0)
                    {
                        PatrolBoss.isDead = true;
                        Destroy(other.gameObject, 5.0f);
                        other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        other.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                        other.gameObject.GetComponent<PatrolBoss>().keepMoving = false;
                        other.gameObject.GetComponent<Animator>().SetBool("skeletonHit", false);
                        other.gameObject.GetComponent<Animator>().SetBool("skeletonDeath", true);
                        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "BossScene")
                        {
                            BossMainCamera.isDead = true;
                            HeroKnight.stopMovement = true;
                            BossMainCamera.PlayerPos = transform;
                        }
                    }
                }
                else if (other.transform.position.x > transform.position.x && other.transform.position.x - transform.position.x < 3.0f && this.GetComponent<HeroKnight>().m_facingDirection > 0 && other.gameObject.GetComponent<Patrol>())
                {
                    other.gameObject.GetComponent<Patrol>().isDead = true;
                    Destroy(other.gameObject, 5.0f);
                    other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    other.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                    other.gameObject.GetComponent<Patrol>().keepMoving = false;
                    other.gameObject.GetComponent<Animator>().SetBool("skeletonHit", false);
                    other.gameObject.GetComponent<Animator>().SetBool("skeletonDeath", true);
                }
                else if (other.transform.position.x < transform.position.x && transform.position.x - other.transform.position.x < 3.0f && this.GetComponent<HeroKnight>().m_facingDirection < 0 && other.gameObject.GetComponent<Patrol>())
                {
                    other.gameObject.GetComponent<Patrol>().isDead = true;
                    Destroy(other.gameObject, 5.0f);
                    other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    other.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                    other.gameObject.GetComponent<Patrol>().keepMoving = false;
                    other.gameObject.GetComponent<Animator>().SetBool("skeletonHit", false);
                    other.gameObject.GetComponent<Animator>().SetBool("skeletonDeath", true);
                }
            }
            // This is a separate if rather than an else, so the tag is tested again; a collider
            // tagged "Enemy" simply fails it.
            if (other.tag == "Boss")
            {
                if (other.gameObject.GetComponent<FinalBossScript>())
                {
                    // Boss reach is shorter, at 1.8 units, and >= also accepts a boss at the same
                    // x. Example: player x 0, boss x 1.5, facing right, attackTrue true and
                    // TakeHitBool false gives a hit. If TakeHitBool is still true from the
                    // previous hit, nothing happens.
                    if (other.transform.position.x >= transform.position.x && other.transform.position.x - transform.position.x < 1.8f && this.GetComponent<HeroKnight>().m_facingDirection > 0 && attackTrue == true && other.gameObject.GetComponent<Animator>().GetBool("TakeHitBool") == false)
                    {
                        // Health is checked before it is decremented, so a boss with health N
                        // needs N+1 accepted hits. Example: health 2 goes 2→1, then 1→0, and the
                        // third hit kills.
                        if (other.GetComponent<FinalBossScript>().health <= 0)
                        {
                            print("destroyBoss");
                            Destroy(other.gameObject, 5.0f);
                            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            other.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                            // Removing the Rigidbody2D as well as the colliders leaves the boss's
                            // body out of 2D physics while the death animation plays out the 5
                            // seconds.
                            Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                            other.gameObject.GetComponent<FinalBossScript>().keepMoving = false;
                            other.gameObject.GetComponent<Animator>().SetBool("AttackBool", false);
                            other.gameObject.GetComponent<Animator>().SetBool("DeathBool", true);
                            attackTrue = false;
                            // In "BossScene" a boss kill also lowers GateScript.numEnemies by one,
                            // besides setting the camera and movement flags.
                            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "BossScene")
                            {
                                FinalBossScript.isDead = true;
                                GateScript.numEnemies -= 1;
                                BossMainCamera.isDead = true;
                                HeroKnight.stopMovement = true;
                                BossMainCamera.PlayerPos = transform;
                            }
                        }
                        else
                        {
                            // Hit path: flags the boss as hit and sets TakeHitBool, which blocks
                            // further hits until SetState clears it.
                            FinalBossScript.isHit = true;
                            other.gameObject.GetComponent<Animator>().SetBool("TakeHitBool", true);
                            // orthographicSize × aspect is half the visible width of an
                            // orthographic camera, measured here from x 0. If the boss plus 3
                            // would reach within 1 unit of that edge, it moves +3 along its local
                            // x axis, otherwise −4. Example: size 5, aspect 16/9 gives a half
                            // width of about 8.89; boss x 6 gives 9 ≥ 7.89, so +3; boss x 2 gives
                            // 5 < 7.89, so −4.
                            if (other.transform.position.x + 3.0f >= Camera.main.orthographicSize * Camera.main.aspect - 1.0f)
                            {
                                other.transform.Translate(3.0f, 0, 0);
                            }
                            else
                            {
                                other.transform.Translate(-4.0f, 0, 0);
                            }
                            StartCoroutine(SetState(other.gameObject));
                            print("minus health");
                            attackTrue = false;
                            other.GetComponent<FinalBossScript>().health -= 1;
                        }
                    }
                    else if (other.transform.position.x <= transform.position.x && transform.position.x - other.transform.position.x < 1.8f && this.GetComponent<HeroKnight>().m_facingDirection < 0 && attackTrue == true && other.gameObject.GetComponent<Animator>().GetBool("TakeHitBool") == false)
                    {
                        // Mirror of the right-facing boss branch, for a boss at or left of the
                        // player within 1.8 units while the hero faces left.
                        if (other.GetComponent<FinalBossScript>().health <= 0)
                        {
                            print("destroyBoss");
                            Destroy(other.gameObject, 5.0f);
                            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                            other.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
                            Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                            other.gameObject.GetComponent<FinalBossScript>().keepMoving = false;
                            other.gameObject.GetComponent<Animator>().SetBool("AttackBool", false);
                            other.gameObject.GetComponent<Animator>().SetBool("DeathBool", true);
                            attackTrue = false;
                            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "BossScene")
                            {
                                FinalBossScript.isDead = true;
                                GateScript.numEnemies -= 1;
                                BossMainCamera.isDead = true;
                                HeroKnight.stopMovement = true;
                                BossMainCamera.PlayerPos = transform;
                            }
                        }
                        else
                        {
                            FinalBossScript.isHit = true;
                            other.gameObject.GetComponent<Animator>().SetBool("TakeHitBool", true);
                            // Left-edge version of the knockback test. Example: half width 8.89
                            // and boss x −6 gives −9 ≤ −7.89, so +3; otherwise −4.
                            if (other.transform.position.x - 3.0f <= -(Camera.main.orthographicSize * Camera.main.aspect) + 1.0f)
                            {
                                other.transform.Translate(3.0f, 0, 0);
                            }
                            else
                            {
                                other.transform.Translate(-4.0f, 0, 0);
                            }
                            StartCoroutine(SetState(other.gameObject));
                            print("minus health");
                            attackTrue = false;
                            other.GetComponent<FinalBossScript>().health -= 1;
                        }
                    } 
                }
            }
        }
        
    }

    /// <summary>
    /// Runs as a coroutine on this player object, so it stops if the player object is destroyed or
    /// disabled before the wait ends. It holds a reference to the boss object passed in.
    /// </summary>
    IEnumerator SetState(GameObject other)
    {
        yield return new WaitForSeconds(0.5f);
        // Clearing TakeHitBool lets the boss be hit again, provided attackTrue is also true by
        // then.
        other.GetComponent<Animator>().SetBool("TakeHitBool", false);
    }
}
