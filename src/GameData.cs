/*
 * Serializable container for music and sound flags, progress counters, stage keys, score and
 * per-level records.
 */
using UnityEngine;

[System.Serializable]
class GameData
{
    public bool music;
    public bool sfx;
    public string uniqueID;
    public int stage;
    public int unlockedLevels;
    public int hearts;
    public int[] stageKeys;
    public int score;
    public LevelsPlaning levels;
}
