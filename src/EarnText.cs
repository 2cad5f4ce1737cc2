using UnityEngine;
using UnityEngine.UI;

public class EarnText : MonoBehaviour
{
    GameManager GameManagerScript;
    public int currentmoney;
    // Start is called before the first frame update
    void Start()
    {
        GameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();

        currentmoney = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts up 10 per frame, so 500 takes 50 frames. Update runs even when timeScale is 0.
        if (currentmoney < GameManagerScript.escapedInstance)
        {
            currentmoney += 10;
            GetComponent<Text>().text = "YOU EARNED " + currentmoney + " DOLLAR";
        }

    }
}
