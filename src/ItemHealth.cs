/*
 * Destroys its own game object when any collider enters its trigger.
 */
using UnityEngine;

public class ItemHealth : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Destroy(gameObject);
    }

    void Start()
    {

    }
}
