/*
 * Lowers the spikes at 1.2 units per second while the pickup is held and not final, unless
 * stopMoving freezes them; the static flags are shared with the death, camera and reset code.
 */
using UnityEngine;

    public class SpikeLowerScript : MonoBehaviour
    {
        private float yTrans;
        public static bool pickedUp = false;
        public static bool pickedUpFinal = false;

        public static bool stopMoving = false;
        // Start is called before the first frame update
        void Start()
        {
            yTrans = -1.2f;   
        }

        // Update is called once per frame
        void Update()
        {
            if (stopMoving) {
                return;
            }
            if (pickedUp && !pickedUpFinal) {
                transform.Translate(0, yTrans*Time.deltaTime, 0);
            }
        }

        public void moveSpikesStart(){
            // Fixed start position, restored on respawn.
            transform.position = new Vector3(6.18f, 6.78f, 0);
        }
    }
