/*
 * Removes its own GameObject when destroyEvent is called, such as from an animation event.
 */
using UnityEngine;

public class DestroyEvent_HeroKnight : MonoBehaviour
{
    public void destroyEvent()
    {
        Destroy(gameObject);
    }
}
