/*
 * Kills the player when it enters this enemy's attack range on the side the enemy faces. Three
 * seconds later the player respawns in the checkpoint scene with the saved abilities, or in the
 * tutorial at the origin with none. Facing comes from the parent Patrol's sendDir(): true needs
 * the player to the right, false to the left. A player behind the enemy has isDead set but is not
 * otherwise touched.
 */
using System.Collections;
using UnityEngine;
    using UnityEngine.SceneManagement;

    public class attackDistanceScript : MonoBehaviour
    {

        public GameObject mainCamera;

        public GameObject Light;
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        private void OnTriggerEnter2D(Collider2D other) {
            if (other.tag == "Player") {
                HeroKnight.isDead = true;
                // GetComponentInParent<Transform>() finds this object's own Transform first, so x
                // is compared with this trigger's position; e.g. sendDir() true, trigger at x 3,
                // player at x 5 gives a kill, while a player at x 1 does not.
                if (GetComponentInParent<Patrol>().sendDir() && other.gameObject.transform.position.x > GetComponentInParent<Transform>().position.x) {
                    // Turning off this trigger keeps the same enemy from firing again while the
                    // body lingers.
                    GetComponent<BoxCollider2D>().enabled = false;
                    other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    other.gameObject.GetComponent<PlayerAttackScript>().enabled = false;
                    other.gameObject.GetComponent<Animator>().SetBool("WallSlide", false);
                    other.gameObject.GetComponent<Animator>().SetTrigger("Death");
                    Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                    Destroy(other.gameObject, 2f);
                    StartCoroutine(Respawn());
                }
                else if (!GetComponentInParent<Patrol>().sendDir() && other.gameObject.transform.position.x < GetComponentInParent<Transform>().position.x) {
                    GetComponent<BoxCollider2D>().enabled = false;
                    other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    other.gameObject.GetComponent<PlayerAttackScript>().enabled = false;
                    other.gameObject.GetComponent<Animator>().SetBool("WallSlide", false);
                    other.gameObject.GetComponent<Animator>().SetTrigger("Death");
                    Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                    Destroy(other.gameObject, 2f);
                    StartCoroutine(Respawn());
                }
            }
        }
        
        /// <summary>
        /// Same respawn as the spike death, but with no spike reset.
        /// </summary>
        IEnumerator Respawn(){
            yield return new WaitForSeconds(3);
            if (HeroKnight.SpawnSceneName != null) {
                SceneManager.LoadScene(HeroKnight.SpawnSceneName);
                MainCameraStart.Position = HeroKnight.SpawnPoint;
                HeroKnight.WallJumpEnabled = HeroKnight.WallJumpSave;
                HeroKnight.DoubleJumpEnabled = HeroKnight.DoubleJumpSave;
            }
            else {
                SceneManager.LoadScene("TutorialScene");
                MainCameraStart.Position = new Vector3(0f, 0f, 0f);
                HeroKnight.WallJumpEnabled = false;
                HeroKnight.DoubleJumpEnabled = false;
            }
            mainCamera.GetComponent<MainCameraStart>().setFirstTrue();
            Light.GetComponent<KnightPosLight>().GetComponent<BoxCollider2D>().enabled = true;
            
        }
    }
