using UnityEngine;
using UnityEngine.SceneManagement;

public class KnightPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame

	void Update () {
			
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        InsideSceneCamera.Knight = other.transform;//when you enter box set static camera following object
        GetComponent<BoxCollider2D>().enabled = false;//after detecting knight touch turn off col
    }
}
