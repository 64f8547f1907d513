/*
 * Kills the player on touching this trigger and brings them back at the last spawn point.
 * OnTriggerEnter2D plays the death and starts Respawn, which reloads a scene, gives
 * MainCameraStart the new hero position and re-arms the KnightPosLight trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NormalSpikeColliderScript : MonoBehaviour {

    public GameObject mainCamera;
    public GameObject Light;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {

            HeroKnight.isDead = true;
            // The collider and attack script are switched off and the Rigidbody2D removed, so the
            // dying hero stops colliding, attacking and moving under physics while the Death
            // animation plays.
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            other.gameObject.GetComponent<PlayerAttackScript>().enabled = false;
            other.gameObject.GetComponent<Animator>().SetBool("WallSlide", false);
            other.gameObject.GetComponent<Animator>().SetTrigger("Death");
            Destroy(other.gameObject.GetComponent<Rigidbody2D>());
            Destroy(other.gameObject, 0.2f);//destroy faster since there are less enemies to kill us
            StartCoroutine(Respawn());
        }
    }
    IEnumerator Respawn()
    {



        yield return new WaitForSeconds(3.0f);

        if (HeroKnight.SpawnSceneName != null)
        {
            SceneManager.LoadScene(HeroKnight.SpawnSceneName);
            MainCameraStart.Position = HeroKnight.SpawnPoint;
            HeroKnight.WallJumpEnabled = HeroKnight.WallJumpSave;
            HeroKnight.DoubleJumpEnabled = HeroKnight.DoubleJumpSave;
        }
        else
        {
            // With no saved spawn scene, the game restarts in the tutorial at the origin with both
            // jump abilities off.
            SceneManager.LoadScene("TutorialScene");
            MainCameraStart.Position = new Vector3(0, 0, 0);
            HeroKnight.WallJumpEnabled = false;
            HeroKnight.DoubleJumpEnabled = false;
        }
        mainCamera.GetComponent<MainCameraStart>().setFirstTrue();
        Light.GetComponent<KnightPosLight>().GetComponent<BoxCollider2D>().enabled = true;
    }
        

}
