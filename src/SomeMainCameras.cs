/*
 * Every frame, hides the mightDisappear sprite once the ability that opens it is enabled: wall
 * jump in PitScene, double jump in TrapScene, pathway in InsideScene2, where it also shows path1
 * and enables the pathway collider. At start, an already-enabled double jump marks the spike
 * pickup final, so SpikeLowerScript never lowers the spikes.
 */
using UnityEngine;
    using UnityEngine.SceneManagement;
    public class SomeMainCameras : MonoBehaviour
    {
        public GameObject mightDisappear;

        public Scene currentScene;

        public GameObject path1;
        public GameObject pathway;

        public GameObject Sconce;

        void Start(){
            if (HeroKnight.DoubleJumpEnabled) {
                SpikeLowerScript.pickedUpFinal = true;
            }
        }
        // Update is called once per frame
        void Update()
        {
            // Read each frame, so the name checks always match the active scene.
            currentScene = SceneManager.GetActiveScene();

            if (mightDisappear != null) {
                if (HeroKnight.WallJumpEnabled && currentScene.name == "PitScene") {
                    mightDisappear.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (HeroKnight.DoubleJumpEnabled && currentScene.name == "TrapScene") {
                    mightDisappear.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (HeroKnight.PathWayEnabled && currentScene.name == "InsideScene2") { 
                    print("inside2");
                    mightDisappear.GetComponent<SpriteRenderer>().enabled = false;
                    path1.GetComponent<SpriteRenderer>().enabled = true;
                    pathway.GetComponent<BoxCollider2D>().enabled = true;
                } 
            }
        }
    }
