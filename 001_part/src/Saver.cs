/*
 * Loads the player's progress when the game starts and writes each part back on request. Awake
 * first resets the perk values to their defaults. It then reads Levels.dat, Points.dat,
 * Boosters.dat and Doodlers.dat with BinaryFormatter, or writes a fresh file when one is absent.
 * Last it sets isReady. Other scripts change the public fields and then call the matching Save
 * method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Persistent singleton with the player's saved progress; each part lives in its own file under
/// Application.persistentDataPath and is read back in Awake, before the other scripts use it.
/// </summary>
public class Saver : MonoBehaviour
{
    public static Saver Instance { get { return instance; } }
    static Saver instance = null;

    /// <summary>
    /// Progress of one level, stored as an element of levels.
    /// </summary>
    [Serializable]
    public struct LevelStruct
    {
        public int highscore;
        public bool unlocked;
        public bool completed;
        public bool completedHarder;
        public bool harderPlayed;
    }

    /// <summary>
    /// Wraps both bean counts so that one object is written to Points.dat.
    /// </summary>
    [Serializable]
    class Points
    {
        public int greenBeans;
        public int goldBeans;
    }

    [Serializable]
    class Boosters
    {
        public int matches;
    }

    // 0 - tutorial, 1..10 - levels
    public LevelStruct[] levels = new LevelStruct[11];
    public int greenBeans;
    public int goldBeans;
    public int matches;
    /// <summary>
    /// These two values are not written to any file, so they restart at their defaults on every
    /// launch.
    /// </summary>
    public int matchesMultiplayer = 999;
    public int fartMultiplayer = 1;

    // Perk values: PerkSlot sets them from the slots every time the menu loads, so they are not saved.
    [HideInInspector] public float fartDashX, fartJumpVelocity, waitTimeAfterBooster, enemySlowTime;
    [HideInInspector] public int slowEnemyAmount, maxLifes;
    [HideInInspector] public bool chanceFor2Lifes;
    public float fartDashXDefault = 45f;
    public float fartJumpVelocityDefault = 48f;
    public float waitTimeAfterBoosterDefault = 2.5f;
    public float enemySlowTimeDefault = 3f;
    public int slowEnemyAmountDefault = 1;
    public int maxLifesDefault = 3;
    public bool chanceFor2LifesDefault = false;

    // skin names of the unlocked doodlers
    List<string> doodlers = new List<string>();

    /// <summary>
    /// Set only at the very end of Awake, once every file has been read or created.
    /// </summary>
    [HideInInspector]
    public bool isReady;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        // The perk defaults are copied on every launch, before any file is read.
        fartDashX = fartDashXDefault;
        fartJumpVelocity = fartJumpVelocityDefault;
        waitTimeAfterBooster = waitTimeAfterBoosterDefault;
        enemySlowTime = enemySlowTimeDefault;
        slowEnemyAmount = slowEnemyAmountDefault;
        maxLifes = maxLifesDefault;
        chanceFor2Lifes = chanceFor2LifesDefault;

        if (File.Exists(FilePath("Levels.dat")))
        {
            // The loaded array replaces the 11-element one outright, so its length is whatever was
            // saved.
            levels = (LevelStruct[])Load("Levels.dat");
        }
        else
        {
            levels[1].unlocked = true;    // a first start: only level 1 is open
            // Writing the file at once means the next launch takes the loading branch.
            SaveLevels();
        }

        if (File.Exists(FilePath("Points.dat")))
        {
            Points data = (Points)Load("Points.dat");
            greenBeans = data.greenBeans;
            goldBeans = data.goldBeans;
        }
        else
        {
            // On a first start both counts are still 0, so that is what gets written.
            SavePoints();
        }

        if (File.Exists(FilePath("Boosters.dat")))
        {
            matches = ((Boosters)Load("Boosters.dat")).matches;
        }
        else
        {
            SaveBoosters();
        }

        if (File.Exists(FilePath("Doodlers.dat")))
        {
            doodlers = (List<string>)Load("Doodlers.dat");
        }
        else
        {
            SaveDoodlers();
        }

        isReady = true;
    }

    public void SaveLevels()
    {
        Save("Levels.dat", levels);
    }

    public void SavePoints()
    {
        Points data = new Points();
        data.greenBeans = greenBeans;
        data.goldBeans = goldBeans;
        Save("Points.dat", data);
    }

    public void SaveBoosters()
    {
        Boosters data = new Boosters();
        data.matches = matches;
        Save("Boosters.dat", data);
    }

    public void SaveDoodlers()
    {
        Save("Doodlers.dat", doodlers);
    }

    /// <summary>
    /// Marks the doodler as unlocked; it is written by the next SaveDoodlers.
    /// </summary>
    public void FindDoodler(string skinName)
    {
        // A skin name that is already in the list is ignored, so the list holds no duplicates.
        if (!doodlers.Contains(skinName))
        {
            doodlers.Add(skinName);
        }
    }

    public bool LoadDoodler(string skinName)
    {
        return doodlers.Contains(skinName);
    }

    string FilePath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName;
    }

    /// <summary>
    /// File.Create overwrites an existing file, so each save replaces the whole previous content of
    /// that file.
    /// </summary>
    void Save(string fileName, object data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(FilePath(fileName));
        bf.Serialize(file, data);
        file.Close();
    }

    /// <summary>
    /// Returns an untyped object. Each caller casts it to the type saved under that file name, and
    /// a cast to a different type throws InvalidCastException.
    /// </summary>
    object Load(string fileName)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(FilePath(fileName), FileMode.Open);
        object data = bf.Deserialize(file);
        file.Close();
        return data;
    }
}
