/*
 * Serializable wrapper for the colour list that SaveSystem saves and loads.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ColorData
{
    public List<ColorController.Colour> colorItems;


    public ColorData(List<ColorController.Colour> colorItems)
    {
        this.colorItems = colorItems;
    }
}
