using UnityEngine;
using UnityEngine.SceneManagement;

public class GateScript : MonoBehaviour {
    public static int numEnemies;//action switched from one class to another

    float ytrans;
	// Use this for initialization
	void Start () {

		if(SceneManager.GetActiveScene().name == "TutorialScene2")// only the second scene needs to be locked by gate because its the end of the tutorial
        {
            numEnemies = 3;
        }

        ytrans = 1.2f;
	}
	
	// Update is called once per frame
	void Update () {
		if(numEnemies<=0)
        {
            transform.Translate(0, ytrans * Time.deltaTime, 0);
        }
	}
}
