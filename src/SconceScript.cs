/*
 * Reflects one entry of the static HeroKnight.SconceActive array onto the three particle systems
 * in this object's children 0, 1 and 2. The active scene name picks the index: TutorialScene 0,
 * InsideScene1 1, UpTopScene2 2, BossTransitionScene 3, OutsideScene 4. In any other scene Active
 * keeps its previous value. Start hides Prompt and reads the flag once; Update rereads it every
 * frame, then stops or plays the particles.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class SconceScript : MonoBehaviour
{
    /// <summary>
    /// Public, but in the five listed scenes it is overwritten every frame from
    /// HeroKnight.SconceActive, so setting it directly has no lasting effect there.
    /// </summary>
    public bool Active;
    public GameObject Prompt;
    // Start is called before the first frame update
    void Start()
    {
        // Prompt must be assigned in the Inspector.
        Prompt.SetActive(false);
        Active = false;
        if (SceneManager.GetActiveScene().name == "TutorialScene")
        {
            Active = HeroKnight.SconceActive[0];
        }
        else if (SceneManager.GetActiveScene().name == "InsideScene1")
        {
            Active = HeroKnight.SconceActive[1];
        }
        else if (SceneManager.GetActiveScene().name == "UpTopScene2")
        {
            Active = HeroKnight.SconceActive[2];
        }
        else if (SceneManager.GetActiveScene().name == "BossTransitionScene")
        {
            Active = HeroKnight.SconceActive[3];
        }
        else if (SceneManager.GetActiveScene().name == "OutsideScene")
        {
            Active = HeroKnight.SconceActive[4];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "TutorialScene")
        {
            Active = HeroKnight.SconceActive[0];
        }
        else if (SceneManager.GetActiveScene().name == "InsideScene1")
        {
            Active = HeroKnight.SconceActive[1];
        }
        else if (SceneManager.GetActiveScene().name == "UpTopScene2")
        {
            Active = HeroKnight.SconceActive[2];
        }
        else if (SceneManager.GetActiveScene().name == "BossTransitionScene")
        {
            Active = HeroKnight.SconceActive[3];
        }
        else if (SceneManager.GetActiveScene().name == "OutsideScene")
        {
            Active = HeroKnight.SconceActive[4];
        }

        // The object needs at least three children, each with a ParticleSystem.
        if (Active == false)
        {
            this.gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Stop();
            this.gameObject.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().Stop();
            this.gameObject.transform.GetChild(2).gameObject.GetComponent<ParticleSystem>().Stop();
        }
        else
        {
            this.gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
            this.gameObject.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().Play();
            this.gameObject.transform.GetChild(2).gameObject.GetComponent<ParticleSystem>().Play();
        }
    }
}
