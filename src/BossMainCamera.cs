/*
 * Handles the end of the boss scene. Once the static isDead flag is set, it swaps the battle music
 * for the finale music, then after three seconds reveals a gold chest that drifts toward the
 * player.
 */
using System.Collections;
using UnityEngine;

public class BossMainCamera : MonoBehaviour
{
    public GameObject skeletonBoss;
    public GameObject goldChest;
    public static Transform PlayerPos;
    public bool doOnce;
    public static bool isDead;
    // Use this for initialization

        
    void Start ()
    {
        GameObject.Find("FinaleMusic").GetComponent<AudioSource>().enabled = false;
        doOnce = true;
        // The boss is removed at once if isDead is already set when the scene starts.
        if (isDead)
        {
            Destroy(skeletonBoss);
        }
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (isDead&&doOnce)
        {
            GameObject.Find("DecisiveBattle BG").GetComponent<AudioSource>().enabled = false;
            GameObject.Find("FinaleMusic").GetComponent<AudioSource>().enabled = true;
            print("creating chest");
            StartCoroutine(WaitSomeTime());
            doOnce = false;

        }

        // The chest counts as revealed when both its collider and sprite are on. It then moves
        // toward PlayerPos at 1.2 units per second, and PlayerPos must be assigned for this to
        // work.
        if (goldChest.GetComponent<BoxCollider2D>().enabled&&goldChest.GetComponentInChildren<SpriteRenderer>().enabled)
        {
            goldChest.transform.position = Vector3.MoveTowards(goldChest.transform.position, PlayerPos.transform.position, 1.2f * Time.deltaTime);
        }
        
    }

    public void createChest()
    {
        goldChest.transform.position = new Vector3(0, 2, 0);
        goldChest.GetComponent<BoxCollider2D>().enabled = true;
        goldChest.GetComponentInChildren<SpriteRenderer>().enabled = true;
    }

    IEnumerator WaitSomeTime()
    {
        yield return new WaitForSeconds(3);
        createChest();
    }
}
