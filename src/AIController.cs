/*
 * Destroys this object's parent when it enters a trigger tagged Destroy.
 */
using UnityEngine;

public class AIController : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Destroy")
            Destroy(transform.parent.gameObject);
    }
}
