/*
 * Ends the game. When the player enters this trigger, or HomeButton is pressed, the music
 * animator's fadeOut3 trigger starts, and after waitTime seconds GameCompleteScene or
 * StartPageScene loads.
 */
using System.Collections;
using UnityEngine;
    using UnityEngine.SceneManagement;

    public class finalScene : MonoBehaviour
    {

        public Animator musicAnim;
        public float waitTime;
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        public void HomeButton() {
            StartCoroutine(ChangeScene("StartPageScene"));
        }

        IEnumerator ChangeScene(string sceneName) {
            musicAnim.SetTrigger("fadeOut3");
            // waitTime is in seconds; at 0 the scene loads on the next frame with the fade barely
            // begun.
            yield return new WaitForSeconds(waitTime);
            SceneManager.LoadScene(sceneName);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Player") {
                StartCoroutine(ChangeScene("GameCompleteScene"));
            }
        }
    }
