/*
 * Sends the player between scenes. When a collider tagged "Player" enters this trigger,
 * OnTriggerEnter2D picks a destination from the active scene's name and which side of x 0 the
 * player is on, with some exits also split by a y threshold. It then starts ChangeScene and writes
 * a position and a facing direction into static members of MainCameraStart. Those values are set
 * at once, before ChangeScene fades the music, waits waitTime seconds and loads the destination.
 * Most positions are fractions of the current camera's half width (orthographicSize × aspect),
 * negative near the left edge and positive near the right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class SceneSwitch : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the Inspector; ChangeScene fires its "fadeOut2" trigger before every
    /// load.
    /// </summary>
    public Animator musicAnim;
    /// <summary>
    /// Delay in seconds between starting the music fade and loading the next scene.
    /// </summary>
    public float waitTime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Positions exactly on a threshold, such as x == 0, match no branch and cause no transition.
    /// Each time the player enters again during the wait, another ChangeScene coroutine starts.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // The scene is read once, so every branch compares against the same name.
        Scene currentSceneSafe = SceneManager.GetActiveScene();
        if (other.tag == "Player")
        {
            // TutorialScene has one exit and no position test.
            if (currentSceneSafe.name == "TutorialScene")
            {
                SceneManager.GetSceneByName("TutorialScene2");
                StartCoroutine(ChangeScene("TutorialScene2"));
                // The player's x is shifted left by 1.8 half widths. Example: size 5 and aspect
                // 16/9 give 8.89 × 1.8 = 16, so a player at x 10 yields x −6; y is kept.
                MainCameraStart.Position = new Vector3(other.gameObject.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect * 1.8f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "TutorialScene2" && other.gameObject.transform.position.x > 0f)
            {
                // Right-hand exit of TutorialScene2. The new x of −0.8 half widths (about −7.11
                // with a half width of 8.89) sits near the left edge, and the facing is +1.
                StartCoroutine(ChangeScene("TutorialScene3"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.8f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "TutorialScene2" && other.gameObject.transform.position.x < 0f)
            {
                // Left-hand exit of TutorialScene2, placed near the right edge and facing −1.
                StartCoroutine(ChangeScene("TutorialScene"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.9f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "TutorialScene3" && other.gameObject.transform.position.x < 0F)
            {
                StartCoroutine(ChangeScene("TutorialScene2"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.8f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "TutorialScene3" && other.gameObject.transform.position.x > 0f)
            {
                // A fixed y of −4.1 is used instead of the player's height.
                StartCoroutine(ChangeScene("InsideScene1"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.8f, -4.1f, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "InsideScene1" && other.gameObject.transform.position.x < 0F)
            {
                SceneManager.GetSceneByName("TutorialScene3");
                // Entered from InsideScene1's left side; x is near the right edge and y is fixed
                // at 2.6.
                StartCoroutine(ChangeScene("TutorialScene3"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.8f, 2.6f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "InsideScene1" && other.gameObject.transform.position.x > 0f && other.gameObject.transform.position.y < 0f)
            {
                // InsideScene1 has three exits: x < 0 goes back, and on the right side y below or
                // above 0 chooses between InsideScene2 and UpTopScene.
                StartCoroutine(ChangeScene("InsideScene2"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.8f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "InsideScene1" && other.gameObject.transform.position.x > 0f && other.gameObject.transform.position.y > 0f)
            {
                StartCoroutine(ChangeScene("UpTopScene"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.8f, -2.738f, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "InsideScene2" && other.gameObject.transform.position.x < 0f && other.gameObject.transform.position.y > -15f)
            {
                // InsideScene2 is split by y = −15 first. Above it, x chooses InsideScene1 or
                // AfterCaveScene; below it, PitScene is chosen whatever the x.
                StartCoroutine(ChangeScene("InsideScene1"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.8f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "InsideScene2" && other.gameObject.transform.position.y < -15f)
            {
                StartCoroutine(ChangeScene("PitScene"));
                // The player's x is kept and y is fixed at 5.
                MainCameraStart.Position = new Vector3(other.gameObject.transform.position.x, 5f, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "InsideScene2" && other.gameObject.transform.position.y > -15f
                && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("AfterCaveScene"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.9f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "PitScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("PitExitScene"));
                // Half a unit is added to the player's y.
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.9f, other.gameObject.transform.position.y + 0.5f, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "PitExitScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("PitScene"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.95f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "PitExitScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("ClimbUpScene"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.8f, -5f, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "ClimbUpScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("PitExitScene"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.95f, 1.0f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "ClimbUpScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("OutsideScene"));
                // Leaving ClimbUpScene on the right goes to OutsideScene but places the position
                // near its right edge (0.7 half widths) with facing −1.
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.7f, -4.0f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "OutsideScene" && other.gameObject.transform.position.x < 0f)
            {
                // OutsideScene has only a left-hand exit in this method.
                StartCoroutine(ChangeScene("CaveScene"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.8f, -5.5f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "CaveScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("OutsideScene"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.8f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "CaveScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("AfterCaveScene"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.95f, -4f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "AfterCaveScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("CaveScene"));
                // With only two arguments, z defaults to 0.
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.9f, 0.158f);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "AfterCaveScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("InsideScene2"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.9f, other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "UpTopScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("InsideScene1"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.8f, 2.682f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "UpTopScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("UpTopScene2"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.8f, -3.25f, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "UpTopScene2" && other.gameObject.transform.position.x < 0f && other.gameObject.transform.position.y < 0f)
            {
                StartCoroutine(ChangeScene("UpTopScene"));
                // The player's y is negated. Example: y −2 becomes 2 in UpTopScene.
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.92f, -other.gameObject.transform.position.y, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "UpTopScene2" && other.gameObject.transform.position.x < 0f && other.gameObject.transform.position.y > 0f)
            {
                StartCoroutine(ChangeScene("NearTipTopScene"));
                // Negated and scaled: a player at y 3 yields y −3.9 in NearTipTopScene.
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.9f, -other.gameObject.transform.position.y * 1.3f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "NearTipTopScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("TrapScene"));
                // y = −1.1 × player y. Example: player y −2 gives 2.2.
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.6f, -other.gameObject.transform.position.y * 1.1f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            else if (currentSceneSafe.name == "NearTipTopScene" && other.gameObject.transform.position.x > 0f && other.gameObject.transform.position.y > 0f)
            {
                StartCoroutine(ChangeScene("RightSideScene"));
                // y = −1.2 × player y, with x near the left edge and facing +1.
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.6f, -other.gameObject.transform.position.y * 1.2f, 0);
                MainCameraStart.setFacingDir(1);
            }
            else if (currentSceneSafe.name == "NearTipTopScene" && other.gameObject.transform.position.x > 0f && other.gameObject.transform.position.y < 0f)
            {
                StartCoroutine(ChangeScene("UpTopScene2"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.9f, -other.gameObject.transform.position.y*1.2f, 0);
                MainCameraStart.setFacingDir(1);
            }
            // These remaining checks are separate ifs, but their scene names differ from every
            // name in the chain above and their x tests exclude each other, so at most one block
            // runs per call.
            if (currentSceneSafe.name == "TrapScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("NearTipTopScene"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.3f, -other.gameObject.transform.position.y * 0.6f, 0);
                MainCameraStart.setFacingDir(1);
                // Leaving TrapScene also resets the static SpikeLowerScript.pickedUp to false.
                SpikeLowerScript.pickedUp = false;
            }
            if (currentSceneSafe.name == "RightSideScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("NearTipTopScene"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.3f, -other.gameObject.transform.position.y * 0.6f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            if (currentSceneSafe.name == "RightSideScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("BossTransitionScene"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.8f, -5.25f, 0);
                MainCameraStart.setFacingDir(1);
            }
            if (currentSceneSafe.name == "BossTransitionScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("RightSideScene"));
                // The player's y is scaled by −0.01. Example: y −5.25 gives about 0.05.
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.9f, -other.gameObject.transform.position.y * 0.01f, 0);
                MainCameraStart.setFacingDir(-1);
            }
            if (currentSceneSafe.name == "BossTransitionScene" && other.gameObject.transform.position.x > 0f)
            {
                StartCoroutine(ChangeScene("BossScene"));
                MainCameraStart.Position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect * 0.9f, -5.3f, 0);
                MainCameraStart.setFacingDir(1);
            }
            // BossScene has only a left-hand exit here.
            if (currentSceneSafe.name == "BossScene" && other.gameObject.transform.position.x < 0f)
            {
                StartCoroutine(ChangeScene("BossTransitionScene"));
                MainCameraStart.Position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect * 0.9f, -5.25f, 0);
                MainCameraStart.setFacingDir(-1);
            }
        }
        

    }
    /// <summary>
    /// Runs on this trigger's object.
    /// </summary>
    IEnumerator ChangeScene(string sceneName)
    {
        // The fade starts immediately, so waitTime is the time it has before the load.
        musicAnim.SetTrigger("fadeOut2");
        yield return new WaitForSeconds(waitTime);
        // LoadScene with the default single mode unloads the current scene, including this
        // trigger.
        SceneManager.LoadScene(sceneName);
    }
}
