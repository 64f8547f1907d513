/*
 * Runs an ability jar that bobs in place. When the Player touches it, it unlocks the ability tied
 * to the current scene: wall jump in PitScene, a hidden pathway in InsideScene2, or double jump in
 * TrapScene. The unlock is stored in HeroKnight's static flags, and a UI message shows for five
 * seconds, only on the first unlock.
 */
using UnityEngine;

public class AbilityJarScript : MonoBehaviour
{
    private float time;
    private float yTrans;
    public GameObject path1, pathway;
    public GameObject uiObject;
    // Use this for initialization
    void Start ()
    {
        yTrans = .001f;
        uiObject.SetActive(false);
    }
	
    // Update is called once per frame
    void Update () 
    {
        // The bob is frame-based: the jar moves yTrans units every frame for half a second, then
        // reverses. At 60 frames per second that is about 0.03 units each way.
        time += Time.deltaTime;
        if (time < .5)
        {
            transform.Translate(0, yTrans, 0);
        }
        else
        {
            yTrans = -yTrans;
            time = 0;
        }
        
    }

    void OnTriggerEnter2D(Collider2D other) {
        var currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        if (other.tag == "Player")
        {
            if (currentScene.name == "PitScene")
            {
                if (!HeroKnight.WallJumpEnabled)
                {
                    uiObject.SetActive(true);
                    StartCoroutine(WaitForSec());
                }
                HeroKnight.WallJumpEnabled = true;
                // Hides the jar by disabling its collider and sprite instead of destroying it, so
                // the WaitForSec coroutine keeps running and can hide the message.
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
            }
            else if (currentScene.name == "InsideScene2")
            {
                if (!HeroKnight.PathWayEnabled)
                {
                    uiObject.SetActive(true);
                    StartCoroutine(WaitForSec());
                }
                HeroKnight.PathWayEnabled = true;
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
                print("inside1");
                // Reveals the path sprite and turns on the pathway collider.
                path1.GetComponent<SpriteRenderer>().enabled = true;
                pathway.GetComponent<BoxCollider2D>().enabled = true;
            }
            else if (currentScene.name == "TrapScene")
            {
                if (!HeroKnight.DoubleJumpEnabled)
                {
                    uiObject.SetActive(true);
                    StartCoroutine(WaitForSec());
                }
                HeroKnight.DoubleJumpEnabled = true;
                SpikeLowerScript.pickedUp = true;
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    public void setDoubleActive()
    {
        // Undoes the hiding done on pickup, making the jar visible and collectable again.
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = true;
    }

    System.Collections.IEnumerator WaitForSec()
    {
        yield return new WaitForSeconds(5);
        uiObject.SetActive(false);

    }
}
