/*
 * Toggles the global audio pause from a UI button and saves the new pause state. The button's
 * first child is shown only while audio is playing.
 */
using UnityEngine;
using UnityEngine.UI;
public class MuteSound : MonoBehaviour
{
    public bool sound;
    public Button soundbtn;


    public void MuteAllSound()
    {

        if (AudioListener.pause == true)
        {

            sound = false;

            AudioListener.pause = sound;

            soundbtn.transform.GetChild(0).gameObject.SetActive(!sound);

        }

        else
        {

            sound = true;

            AudioListener.pause = sound;

            soundbtn.transform.GetChild(0).gameObject.SetActive(!sound);


        }
        // The saved value is true when audio is paused.
        SaveSystem.SaveSound(sound);
    }
}
