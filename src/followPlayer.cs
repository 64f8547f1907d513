/*
 * Keeps this object on the static Knight's position each frame, and leaves it in place while
 * Knight is null or destroyed.
 */
using UnityEngine;

    public class followPlayer : MonoBehaviour
    {
        public static Transform Knight;
        
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            if (Knight != null) {
                transform.position = Knight.transform.position;
            }
        }
    }
