using UnityEngine;
using UnityEngine.SceneManagement;

public class InsideSceneCamera : MonoBehaviour {

    public float smoothTime = 0.4f;//or whatever function we choose
    float yVelocity;


    public static Transform Knight;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Knight != null)//checks if it entered the escape knight box
        {
            float newPosition = Mathf.SmoothDamp(transform.position.y, Knight.transform.position.y, ref yVelocity, smoothTime);
            transform.position = new Vector3(transform.position.x, newPosition, transform.position.z);
        }
    }
}
