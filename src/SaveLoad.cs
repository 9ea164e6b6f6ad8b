/*
 * Holds the single SaveFile for the game in a static field. It loads the file from
 * persistentDataPath on first access and writes it back with BinaryFormatter. On first run it
 * creates and saves a file seeded with two completed levels. Loading goes through a binder that
 * only accepts an allowed set of type names.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class SaveLoad
{
    static SaveFile saveFile;
    static string fileName = "/SaveFile.sav";

    public static SaveFile SaveFile
    {
        get
        {
            // The first read of the property triggers Load, so callers never need to call it
            // themselves.
            if (saveFile == null)
                Load();
            return SaveLoad.saveFile;
        }
        set
        {
            SaveLoad.saveFile = value;
        }
    }

    public static void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        //Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
        FileStream file = File.Create(Application.persistentDataPath + fileName);
        // File.Create truncates any existing file, so each save replaces the whole file.
        bf.Serialize(file, saveFile);
        file.Close();
    }

    public static void Load()
    {
        Debug.Log(Application.persistentDataPath + fileName);
        // Starts from a fresh object, so if deserialization throws, the cache still holds a usable
        // default.
        SaveFile = new SaveFile();

        if (File.Exists(Application.persistentDataPath + fileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder is asked about each type named in the stream before that object is built.
            bf.Binder = new SaveFileBinder();
            using (FileStream file = File.Open(Application.persistentDataPath + fileName, FileMode.Open))
                saveFile = (SaveFile)bf.Deserialize(file);
        }
        else
        {
            // With no file present, this seeds Level1 with 2 stars and Level2 with 3, both
            // complete, and saves at once so the next launch reads them back.
            SaveFile = new SaveFile();

            LevelInfo newLevelDetails = new LevelInfo();
            newLevelDetails.Name = "Level1";
            newLevelDetails.Stars = 2;
            newLevelDetails.IsComplete = true;
            SaveFile.AddLevelDetails(newLevelDetails);

            newLevelDetails = new LevelInfo();
            newLevelDetails.Name = "Level2";
            newLevelDetails.Stars = 3;
            newLevelDetails.IsComplete = true;
            SaveFile.AddLevelDetails(newLevelDetails);

            Save();
        }
    }

    //Only lets the save file's own types and plain collections be read back.
    sealed class SaveFileBinder : SerializationBinder
    {
        /// <summary>
        /// Extra mscorlib type names accepted besides the generic collections.
        /// </summary>
        static readonly string[] allowedSystemTypes = { "System.String", "System.Int32", "System.Int64", "System.Single", "System.Double", "System.Boolean", "System.DateTime" };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Assembly names arrive in full form, so only the simple name before the first comma
            // is compared.
            string assembly = (assemblyName ?? "").Split(',')[0].Trim();
            string name = typeName ?? "";

            // Returning null lets the formatter resolve the type as usual, so any type from the
            // game's own assembly is accepted.
            if (assembly == typeof(SaveFile).Assembly.GetName().Name)
                return null;

            // TrimEnd removes array brackets, so "System.Int32[]" matches "System.Int32". Generic
            // collection types are accepted by their name prefix.
            if (assembly == "mscorlib" && (name.StartsWith("System.Collections.Generic.") || Array.IndexOf(allowedSystemTypes, name.TrimEnd('[', ']')) >= 0))
                return null;

            // Any other type aborts the whole load with this exception.
            throw new SerializationException("Unexpected type in save file: " + name);
        }
    }

}
