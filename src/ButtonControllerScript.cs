/*
 * Handles menu buttons. Each scene button starts a coroutine that fades the music out through the
 * musicAnim fadeOut trigger, waits waitTime seconds, then loads the named scene; Quit exits at
 * once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonControllerScript : MonoBehaviour
{
    public Animator musicAnim;
    public float waitTime;
    // Use this for initialization
    void Start ()
    {
        
    }
	
    // Update is called once per frame
    void Update () {
		
    }

    public void StartButton()
    {
        StartCoroutine(ChangeScene("InstructionsScene"));

    }

    public void ContinueButton()
    {
        StartCoroutine(ChangeScene("TutorialScene"));


    }

    public void ControlsButton()
    {
        StartCoroutine(ChangeScene("ControlsScene"));

    }

    public void QuitButton()
    {
        Application.Quit();
    }

    public void BackButton()
    {
        StartCoroutine(ChangeScene("StartPageScene"));
        
    }

    IEnumerator ChangeScene(string sceneName)
    {   
        musicAnim.SetTrigger("fadeOut");
        // The load is delayed by waitTime so the fade can play before the scene changes.
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(sceneName);
    }
}
