using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Keeps the player's progress and settings across scenes, and in one save file between runs.
/// </summary>
public class SaveLoadController : MonoBehaviour {

    public static SaveLoadController control;

    public bool music;
    public bool sfx;
    public int P_Stage;
    public int[] P_keys;
    public int score;
    public LevelsPlaning levels;

    void Awake () {
        // The first controller lives on across scene loads; one made when scene 0 loads again goes.
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
            Load();
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
    }

    public void ChangeMusicSettings(bool on)
    {
        music = on;
        Save();
    }

    public void ChangeSFXSettings(bool on)
    {
        sfx = on;
        Save();
    }

    /// <summary>
    /// Starts the progress over at the first level; keys and settings stay.
    /// </summary>
    public void ResetAll()
    {
        levels.ResetAllLeveles();
        levels.SetLevelStatus(0, true);
        P_Stage = 1;
        score = 0;
        Save();
    }

    string SavePath()
    {
        return Path.Combine(Application.persistentDataPath, "gameData.dat");
    }

    void Save()
    {
        GameData data = new GameData();
        data.music = music;
        data.sfx = sfx;
        data.stage = P_Stage;
        data.stageKeys = P_keys;
        data.score = score;
        data.levels = levels;

        using (FileStream file = File.Create(SavePath()))
            new BinaryFormatter().Serialize(file, data);
    }

    void Load()
    {
        if (!File.Exists(SavePath()))
        {
            // A new game: only the first level open, at stage 1, with no keys.
            levels = new LevelsPlaning();
            for (int i = 0; i < 30; i++)
                levels.levels[i] = new LevelStructure();
            levels.SetLevelStatus(0, true);
            P_Stage = 1;
            P_keys = new int[6];
            music = true;
            sfx = true;
            return;
        }

        GameData data;
        using (FileStream file = File.OpenRead(SavePath()))
            data = (GameData)new BinaryFormatter().Deserialize(file);
        music = data.music;
        sfx = data.sfx;
        P_Stage = data.stage;
        P_keys = data.stageKeys;
        score = data.score;
        levels = data.levels;
    }
}
