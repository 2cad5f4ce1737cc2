/*
 * Serializable record of the saved audio pause flag, stored in data4.dat.
 */
using UnityEngine;

[System.Serializable]
public class SoundData
{
    public bool sound;

    public SoundData(bool sound)
    {
       
        this.sound = sound;
    }
}
