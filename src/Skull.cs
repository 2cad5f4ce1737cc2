/*
 * A pickup that, when the player touches it, sets SpawnManager.ateSkull for ten seconds and then
 * removes its parent object. Touching a "Destroy" trigger removes the parent at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skull : MonoBehaviour
{
    SpawnManager spawnManagerScript;

    // Start is called before the first frame update
    void Start()
    {
        spawnManagerScript = GameObject.Find("SpawnManager").GetComponent<SpawnManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            StartCoroutine(waitTenSec());
        }
        if (other.gameObject.tag == "Destroy")
        {
            Destroy(gameObject.transform.parent.gameObject);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.layer == 10)
        {
               
        }
    }

    IEnumerator waitTenSec()
    {

        spawnManagerScript.ateSkull = true;
        // The skull is hidden and made non-colliding instead of destroyed, so the coroutine keeps
        // running for the full ten seconds and the pickup cannot trigger again.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(10);
        spawnManagerScript.ateSkull = false;
        // Clears the flag before destroying, which also ends this coroutine.
        Destroy(transform.parent.gameObject);
    }
}
