/*
 * Plays a scene's background music on start. The AudioSource's clip only changes after a switch
 * has been flagged, either by notifySwitch or by loading StartPageScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioScript : MonoBehaviour
{
    public AudioClip Music;
    // Use this for initialization
    private static bool Switched;
    void Start()
    {
        if (SceneManager.GetActiveScene().name == "StartPageScene")
        {
            notifySwitch();
        }
        PlaySound(Music);
        
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
    
    void PlaySound(AudioClip soundName)
    {
        AudioSource SFX = GetComponent<AudioSource>();
        if (SFX.isPlaying == false || SFX.clip != soundName)
        {
            // Without a flagged switch, the source's existing clip is replayed. The flag is
            // cleared after each play, so one switch changes the clip once.
            if (Switched)
            {
                SFX.clip = soundName;
            }
            SFX.Play();
            Switched = false;
        }
    }

    public static void notifySwitch()
    {
        
        Switched = true;
    }
    
}
