using UnityEngine;
using UnityEngine.SceneManagement;

public class MainCameraStart : MonoBehaviour {
    public GameObject HeroKnightPrefab;
    public static Vector3 Position;
    static bool firstTime = true;//meaning this is the very first start of the game cuz camera wont be deleted for the entire game
	// Use this for initialization
	void Start () {
        firstTime = true;
	}
	
	// Update is called once per frame
	void Update () {
        if(firstTime == true)
        {
            Instantiate(HeroKnightPrefab, Position, Quaternion.identity);
            firstTime = false;
        }

	}
    public void setFirstTrue()
    {
        firstTime = true;
    }

    public static int facingDir; //for when player dies and we want him saved in same facing dir

    public static void setFacingDir(int nextDir)
    {
        facingDir = nextDir;
    }
}
