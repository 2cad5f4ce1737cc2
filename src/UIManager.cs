/*
 * Holds Inspector-assigned UI texts and the lose panel; it has no behavior.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIManager : MonoBehaviour
{
    public Text hitTimeCountText;
    
    public Text LoseText;
    public Text EscapedText;
    public GameObject LosePanel;
    

    
}
