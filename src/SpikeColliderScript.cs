/*
 * Kills the player on contact with the spikes and respawns it three seconds later. If the spike
 * pickup is held, double jump is revoked and the ability jar is re-activated first. The death
 * turns off the player's collider, movement and attack, plays the Death animation, removes its
 * Rigidbody2D and destroys it after 0.2 s, while stopMoving freezes the spikes. The coroutine then
 * loads the checkpoint scene with the abilities saved there, or the tutorial at the origin with
 * none, and resets the spikes.
 */
using System.Collections;
using UnityEngine;
    using UnityEngine.SceneManagement;

    public class SpikeColliderScript : MonoBehaviour
    {

        public GameObject mainCamera;

        public GameObject Light;

        public GameObject DoubleJumpAbility;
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
                if (SpikeLowerScript.pickedUp) {
                    other.GetComponent<HeroKnight>().DoubleJumpAvailable = false;
                    HeroKnight.DoubleJumpEnabled = false;
                    if (DoubleJumpAbility != null) { 
                        DoubleJumpAbility.GetComponent<AbilityJarScript>().setDoubleActive();
                    }
                }
                HeroKnight.isDead = true;
                other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                other.gameObject.GetComponent<HeroKnight>().enabled = false;
                other.gameObject.GetComponent<PlayerAttackScript>().enabled = false;
                other.gameObject.GetComponent<Animator>().SetBool("WallSlide", false);
                other.gameObject.GetComponent<Animator>().SetTrigger("Death");
                Destroy(other.gameObject.GetComponent<Rigidbody2D>());
                Destroy(other.gameObject, 0.2f);
                SpikeLowerScript.stopMoving = true;
                // The coroutine runs on this spike object rather than on the player, so the
                // respawn still happens after the player is destroyed.
                StartCoroutine(Respawn());
            }
        }
        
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
            // Needs SpikeLowerScript on this object or a parent; it moves the spikes back to their
            // start, and the two flags below let them move again.
            GetComponentInParent<SpikeLowerScript>().moveSpikesStart();
            SpikeLowerScript.pickedUp = false;
            SpikeLowerScript.stopMoving = false;
            mainCamera.GetComponent<MainCameraStart>().setFirstTrue();
            Light.GetComponent<KnightPosLight>().GetComponent<BoxCollider2D>().enabled = true;
            
        }
    }
