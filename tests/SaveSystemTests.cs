/*
 * Checks that each SaveSystem save reads back through its matching load, that loads return null
 * when nothing was saved, and that LoadPlayer rejects a file holding a foreign type. Parallel runs
 * are off because every test assigns the shared Application.persistentDataPath.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveSystemTests
{
    public SaveSystemTests()
    {
        // xUnit creates a new instance for each test, so every test starts with its own empty
        // temporary directory. MissingFilesLoadAsNull relies on this.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    [Fact]
    public void EachSaveLoadsBack()
    {
        SaveSystem.SavePlayer(420);
        SaveSystem.SaveShop(new List<ShopController.Shop> { new ShopController.Shop { itemTag = "Cop", bought = true, price = 300 } });
        SaveSystem.SaveColor(new List<ColorController.Colour> { new ColorController.Colour { colorTag = "Sky", hex = "#87CEEB", equipped = true } });
        SaveSystem.SaveSound(true);
        SaveSystem.SaveToggle(true);

        Assert.Equal(420, SaveSystem.LoadPlayer().money);
        ShopController.Shop car = Assert.Single(SaveSystem.LoadShop().shopItems);
        Assert.Equal(("Cop", true, 300), (car.itemTag, car.bought, car.price));
        ColorController.Colour colour = Assert.Single(SaveSystem.LoadColor().colorItems);
        Assert.Equal(("Sky", "#87CEEB", true), (colour.colorTag, colour.hex, colour.equipped));
        Assert.True(SaveSystem.LoadSound().sound);
        Assert.True(SaveSystem.LoadToggle().clicked);
    }

    [Fact]
    public void MissingFilesLoadAsNull()
    {
        Assert.Null(SaveSystem.LoadPlayer());
        Assert.Null(SaveSystem.LoadShop());
        Assert.Null(SaveSystem.LoadColor());
        Assert.Null(SaveSystem.LoadSound());
        Assert.Null(SaveSystem.LoadToggle());
    }

    [Fact]
    public void FileHoldingAForeignTypeIsRefused()
    {
        // Writes a serialized Hashtable where the player file belongs. The test passes only if
        // LoadPlayer throws SerializationException instead of returning or casting it.
        using (FileStream stream = File.Create(Application.persistentDataPath + "/data1.dat"))
        {
            new BinaryFormatter().Serialize(stream, new Hashtable { ["money"] = 1000000 });
        }

        Assert.Throws<SerializationException>(() => SaveSystem.LoadPlayer());
    }
}
