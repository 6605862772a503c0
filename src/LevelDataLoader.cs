/*
 * A lazily created singleton. The first use of Instance deserialises the whole XML array under a
 * Levels root, and every later lookup searches that array in memory.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads the level data file, Resources/LevelData.xml, once.
/// </summary>
public class LevelDataLoader
{
    static LevelDataLoader instance;
    LevelData[] levels;

    public static LevelDataLoader Instance
    {
        get
        {
            if (instance == null)
                instance = new LevelDataLoader();
            return instance;
        }
    }

    LevelDataLoader()
    {
        TextAsset file = (TextAsset)Resources.Load("LevelData");
        XmlSerializer serializer = new XmlSerializer(typeof(LevelData[]), new XmlRootAttribute("Levels"));
        levels = (LevelData[])serializer.Deserialize(new StringReader(file.text));
    }

    public LevelData getLevelData(int episode, int level)
    {
        // Returns null when no level matches the pair. If there are duplicates, the first in file
        // order wins.
        return Array.Find(levels, l => l.episode == episode && l.level == level);
    }
}
