/*
 * Pauses the game by setting Time.timeScale to 0 at start. ClosePanel resumes it at 1 and, if the
 * toggle is on, saves true through SaveSystem. TutorialData is a serializable holder for that
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    // Start is called before the first frame update

    public Toggle notShow;
    void Start()
    {
        Time.timeScale = 0;
    }

    public void ClosePanel()
    {
        Time.timeScale = 1;
        if(notShow.isOn)
        {
            SaveSystem.SaveToggle(true);
        }
    }
    

}

[System.Serializable]
public class TutorialData 
{
    public bool clicked;
    public TutorialData (bool clicked)
    {
        this.clicked = clicked;
    }

}
