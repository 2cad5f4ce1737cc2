/*
 * Drives one ground section. The first Player trigger entry makes SpawnManager spawn from this
 * section and enqueues the section, and each Player exit dequeues. The first PlayerCollider entry
 * adds 50 to the run's escapedInstance and shows the total with an M suffix. resetCount re-arms
 * both one-time checks so a section can be used again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundSpawn : MonoBehaviour
{
    SpawnManager spawnScript;
    GameObject spawnManager;
    UIManager UImanagerScript;
    GameManager GameManagerScript;

    public Animator animator;
    public AnimationClip endClip;
    private int count;
    private bool gavePoint;
    // Start is called before the first frame update
    void Start()
    {
        spawnManager = GameObject.Find("SpawnManager");
        spawnScript = spawnManager.GetComponent<SpawnManager>();
        UImanagerScript = GameObject.Find("UIManager").GetComponent<UIManager>();
        GameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();

        count = 0;
        gavePoint = false;
    }


    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="Player")
        {
            count++;
            // Later Player entries only raise count, so the spawn happens once until resetCount is
            // called.
            if (count == 1)
            {
                spawnScript.objectSpawn(gameObject);
                spawnScript.EnqueueObject(gameObject);
            }

            
        }

        // gavePoint is cleared by resetCount, so a section awards its 50 once each time it is used.
        if(other.gameObject.tag == "PlayerCollider" && !gavePoint)
        {
            gavePoint = true;
            GameManagerScript.escapedInstance = GameManagerScript.escapedInstance + 50;
            UImanagerScript.EscapedText.text = GameManagerScript.escapedInstance + "M";
        }
        
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Unlike entry, this runs on every Player exit.
            spawnScript.DequeueObject();
        }
        
    }

    public void resetCount()
    {
        count = 0;
        gavePoint = false;
    }

    public void endAnimation()
    {
        animator.Play("End");
    }

    public AnimationClip passClip()
    {
        return endClip;
    }
}
