/*
 * Persists five independent records (money, shop items, colours, sound and tutorial toggle) to
 * separate files under Application.persistentDataPath using BinaryFormatter. Each Save method
 * builds the matching data object and overwrites its file. Each Load method returns null when the
 * file is absent; otherwise it deserializes through SaveDataBinder and casts the result to the
 * expected type. Callers such as ShopController test for null to decide whether to write defaults
 * first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using static ShopController;


public static class SaveSystem
{
    /// <summary>
    /// Limits which types BinaryFormatter may construct while loading. An unresolved or disallowed
    /// name raises SerializationException, which the Load methods do not catch, so it reaches their
    /// caller.
    /// </summary>
    sealed class SaveDataBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType with a single string argument returns null instead of throwing when the
            // name cannot be resolved, which leads into the rejection branch.
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed in save data: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Allows primitives such as bool and int, strings, and any type from the same assembly as
        /// SaveSystem. Arrays and List&lt;T&gt; are allowed when their element type is. Element
        /// types are checked recursively, so List&lt;Shop&gt; passes when Shop is compiled into
        /// that same assembly.
        /// </summary>
        static bool IsAllowed(System.Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsPrimitive || type == typeof(string))
            {
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsAllowed(type.GetGenericArguments()[0]);
            }
            return type.Assembly == typeof(SaveSystem).Assembly;
        }
    }


    /// <summary>
    /// The binder is set only on the Load methods, where types are read back from the file.
    /// </summary>
    public static void SavePlayer(int money)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // FileMode.Create truncates an existing file, so each save fully replaces the previous
        // record.
        string path = Application.persistentDataPath + "/data1.dat";
        using FileStream stream = new FileStream(path, FileMode.Create);

        PlayerData data = new PlayerData(money);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static void SaveShop(List<ShopController.Shop> shopItems)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/data2.dat";
        using FileStream stream = new FileStream(path, FileMode.Create);

        // ShopData holds the list that was passed in, so the whole list is written, including
        // every item's bought and equipped flags.
        ShopData data = new ShopData(shopItems);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static void SaveColor(List<ColorController.Colour> colorItems)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/data3.dat";
        using FileStream stream = new FileStream(path, FileMode.Create);

        ColorData data = new ColorData(colorItems);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    /// <summary>
    /// MuteSound passes true here when audio is paused.
    /// </summary>
    public static void SaveSound(bool sound)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/data4.dat";
        using FileStream stream = new FileStream(path, FileMode.Create);

        SoundData data = new SoundData(sound);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    /// <summary>
    /// Stores the tutorial toggle state in data5.dat, which LoadToggle reads back.
    /// </summary>
    public static void SaveToggle(bool clicked)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/data5.dat";
        using FileStream stream = new FileStream(path, FileMode.Create);

        TutorialData data = new TutorialData(clicked);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static PlayerData LoadPlayer()
    {
        string path = Application.persistentDataPath + "/data1.dat";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            using FileStream stream = new FileStream(path, FileMode.Open);

            // The as cast yields null if the file holds a different type that passed the binder,
            // so callers see the same null as for a missing file.
            PlayerData data = formatter.Deserialize(stream) as PlayerData;
            stream.Close();

            return data;
        }
        else
        {
            // A missing file is the signal callers use to write default values.
            return null;
        }
    }

    public static ShopData LoadShop()
    {
        string path = Application.persistentDataPath + "/data2.dat";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            using FileStream stream = new FileStream(path, FileMode.Open);

            // The returned ShopData carries its own list, which ShopController adopts in place of
            // its inspector defaults.
            ShopData data = formatter.Deserialize(stream) as ShopData;
            stream.Close();

            return data;
        }
        else
        {
            return null;
        }
    }

    public static ColorData LoadColor()
    {
        string path = Application.persistentDataPath + "/data3.dat";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            using FileStream stream = new FileStream(path, FileMode.Open);

            ColorData data = formatter.Deserialize(stream) as ColorData;
            stream.Close();

            return data;
        }
        else
        {
            return null;
        }
    }

    public static SoundData LoadSound()
    {
        string path = Application.persistentDataPath + "/data4.dat";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            using FileStream stream = new FileStream(path, FileMode.Open);

            // The result is null if data4.dat holds a different type, just as when the file is
            // missing.
            SoundData data = formatter.Deserialize(stream) as SoundData;
            stream.Close();

            return data;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Mirrors LoadSound, but for data5.dat and TutorialData.
    /// </summary>
    public static TutorialData LoadToggle()
    {
        string path = Application.persistentDataPath + "/data5.dat";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            using FileStream stream = new FileStream(path, FileMode.Open);

            TutorialData data = formatter.Deserialize(stream) as TutorialData;
            stream.Close();

            return data;
        }
        else
        {
            return null;
        }
    }


}
