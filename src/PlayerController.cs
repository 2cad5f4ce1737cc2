/*
 * Tracks how long the player stays inside an AI trigger and shows the running time. The lose panel
 * opens after three seconds there, or at once on a "Destroy" trigger.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    float hitTimeCount;

    //Scripts
    public UIManager UImanagerScript;

    void Start()
    {
        UImanagerScript = GameObject.Find("UIManager").GetComponent<UIManager>();
    }

    void OnTriggerStay(Collider other)
    {
       
        if (other.gameObject.tag == "AICollider")
        {
            // Adds each physics step's time while contact lasts, and OnTriggerExit sets it back to
            // zero.
            hitTimeCount += Time.deltaTime;
            UImanagerScript.hitTimeCountText.text = hitTimeCount.ToString("0.00");
            if (hitTimeCount >= 3f)
            {
                // Clamped so the displayed count stops at 3.00.
                hitTimeCount = 3;
                UImanagerScript.LosePanel.SetActive(true);
            }
        }
        
        if(other.tag == "Destroy")
        {
            UImanagerScript.LosePanel.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "AICollider")
        {
            hitTimeCount = 0f;
            UImanagerScript.hitTimeCountText.text = " ";
        }
    }
}
