/*
 * Serializable wrapper around the shop item list, stored by SaveSystem in data2.dat.
 */
using System.Collections.Generic;
using UnityEngine;
using static ShopController;

[System.Serializable]
public class ShopData
{
    public List<Shop> shopItems;

    public ShopData(List<Shop> shopItems)
    {
        this.shopItems = shopItems;
    }
}
