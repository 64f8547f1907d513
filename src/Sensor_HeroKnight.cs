/*
 * Counts overlapping trigger colliders for HeroKnight's ground and wall checks, ignoring Enemy and
 * Boss colliders, and Disable can blank the reading for a set time. Sconce triggers are not
 * counted; instead they publish the sconce to HeroKnight's statics and show or reset its prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sensor_HeroKnight : MonoBehaviour 
{
    private int m_ColCount = 0;

    private float m_DisableTimer;

    private void OnEnable()
    {
        // Counting restarts from zero whenever the sensor is enabled.
        m_ColCount = 0;
    }

    public bool State()
    {
        if (m_DisableTimer > 0)
            return false;
        return m_ColCount > 0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" || other.tag == "Boss")
            return;
        
        if (other.tag == "Sconce")
        {
            HeroKnight.SconceTouched = other.gameObject;
            HeroKnight.TouchingSconce = true;
            other.gameObject.GetComponent<SconceScript>().Prompt.SetActive(true);
            return;
        }
        
        m_ColCount++;
        
    }

    
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Sconce")
        {
            HeroKnight.TouchingSconce = false;
            other.gameObject.GetComponent<SconceScript>().Prompt.SetActive(false);
            // Restores the prompt text that HeroKnight replaces with "Game Saved" when E is
            // pressed.
            other.gameObject.GetComponent<SconceScript>().Prompt.transform.GetChild(0).GetComponent<Text>().text = "Press E: Stir Embers";
            return;
        }
        if (other.tag == "Enemy" || other.tag == "Boss")
            return;

        m_ColCount--;

    }

    void Update()
    {
        m_DisableTimer -= Time.deltaTime;
    }

    public void Disable(float duration)
    {
        m_DisableTimer = duration;
    }
}
