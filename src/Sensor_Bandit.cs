/*
 * Counts the trigger colliders now overlapping this object. State reports contact, but reads false
 * while a countdown set by Disable is still running.
 */
using UnityEngine;

public class Sensor_Bandit : MonoBehaviour 
{
    private int m_ColCount = 0;

    private float m_DisableTimer;

    private void OnEnable()
    {
        m_ColCount = 0;
    }

    public bool State()
    {
        if (m_DisableTimer > 0)
            return false;
        return m_ColCount > 0;
    }

    void OnTriggerEnter2D(Collider2D other) {
        m_ColCount++;
    }

    void OnTriggerExit2D(Collider2D other) {
        m_ColCount--;
    }

    void Update()
    {
        // The timer keeps counting below zero; State only checks whether it is above zero.
        m_DisableTimer -= Time.deltaTime;
    }

    public void Disable(float duration)
    {
        m_DisableTimer = duration;
    }
}
