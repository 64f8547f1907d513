/*
 * Moves its object down 18 units per second every frame; once below y = -15 it schedules its own
 * destruction four seconds later.
 */
using UnityEngine;

    public class SpikeBallMoveDown : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            transform.Translate(0, -18f * Time.deltaTime, 0);
            if (transform.position.y < -15f){
                Destroy(gameObject, 4f);
            }
        }
    }
