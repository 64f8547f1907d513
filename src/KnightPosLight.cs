using UnityEngine;
using UnityEngine.SceneManagement;

public class KnightPosLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame

	void Update () {
			
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        followPlayer.Knight = other.transform;
        GetComponent<BoxCollider2D>().enabled = false;
         
    }
}
