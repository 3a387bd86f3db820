/*
 * Builds the level-select view from saved progress held on SaveLoadController.control. Start maps
 * flat inspector arrays of heart and key objects into grids indexed by level and stage, then calls
 * Refresh once. Refresh writes the score, shows each level's key or mouse icon and its earned
 * hearts, and turns on the final pose when all 30 levels are open. It then rotates the flower of
 * the highest open level, fills the stage key icons and shows locks on pages not yet reached.
 * SwipScript reads finalPoseActive to allow one more page.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsPage : MonoBehaviour
{


    public GameObject danyah_Final_Poz;




    public GameObject[] heartsList;
    public GameObject[] lockKeys;
    public GameObject[] keys;


    public GameObject[,] stageKeys;
    private GameObject[,] hearts;

    LevelsPlaning levels;

    public GameObject[] LevelKeys;
    public GameObject[] mice;
    public GameObject[] flowers;
    public GameObject scoreObj;

    public bool finalPoseActive;

    // Use this for initialization
    void Start()
    {

        // Refresh reads open flags and heart counts through this field, and other values through
        // the controller directly.
        levels = SaveLoadController.control.levels;

        // heartsList is consumed three per level, so level i takes entries 3i to 3i+2 (level 2
        // gets 6, 7 and 8) and the list needs at least 90 entries. Column 3 is never filled, and
        // all hearts start hidden so Refresh only has to show earned ones.
        hearts = new GameObject[30, 4];
        stageKeys = new GameObject[6, 4];
        int k = 0;
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                hearts[i, j] = heartsList[k];
                hearts[i, j].SetActive(false);
                k++;
            }
        }


        // keys is consumed four per stage, so stage 1 gets entries 4 to 7 and 24 are needed; these
        // are not hidden here, only shown by Refresh.
        k = 0;
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                stageKeys[i, j] = keys[k];
                k++;
            }
        }

        // Nothing in this class calls Refresh again, so the view reflects the data as it was at
        // Start.
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {



    }
    private void Refresh()
    {



        scoreObj.GetComponent<Text>().text = SaveLoadController.control.score.ToString();

        // openLevels counts the open levels; pos ends up as the highest open level, or 0 if none are
        // open.
        int openLevels = 0;
        int pos = 0;
        // LevelKeys, mice and flowers must each hold 30 entries, one per level.
        for (int i = 0; i < 30; i++)
        {
            if (SaveLoadController.control.levels.GetLevelStatus(i))
            {
                pos = i;
            }

            // The key icon and mouse icon are exclusive: a level with its key collected shows the
            // key, otherwise the mouse.
            LevelKeys[i].SetActive(SaveLoadController.control.levels.GetLevelKey(i));
            mice[i].SetActive(!SaveLoadController.control.levels.GetLevelKey(i));




            // Three or more hearts shows all three icons, two shows the first two, one shows one,
            // zero shows none; every open level counts toward openLevels whatever its hearts.
            if (levels.levels[i].open)
            {
                if (levels.levels[i].levelHearts > 2)
                {
                    hearts[i, 0].SetActive(true);
                    hearts[i, 1].SetActive(true);
                    hearts[i, 2].SetActive(true);
                    openLevels++;


                }

                else if (levels.levels[i].levelHearts > 1)
                {
                    hearts[i, 0].SetActive(true);
                    hearts[i, 1].SetActive(true);
                    openLevels++;
                }

                else
                {

                    if (levels.levels[i].levelHearts > 0)
                    {
                        hearts[i, 0].SetActive(true);
                    }
                    openLevels++;
                }

            }


        }

        Debug.Log(openLevels);
        // The final pose needs all 30 levels open, since only open levels raise the count.
        if (openLevels >= 30)
        {
            danyah_Final_Poz.SetActive(true);
            finalPoseActive = true;
        }

        // With no open level pos stays 0, so flower 0 is rotated; each flower needs a FlowerRotate
        // component.
        flowers[pos].GetComponent<FlowerRotate>().Rotate_(true);


        // P_keys needs at least 6 entries; counts above 4 still show 4 icons, and a count of 2
        // shows icons 0 and 1. Icons are only turned on here, never off.
        int[] k = SaveLoadController.control.P_keys;

        for (int i = 0; i < 6; i++)
        {
            if (k[i] > 3)
            {
                for (int p = 0; p < 4; p++)
                    stageKeys[i, p].SetActive(true);

            }
            else if (k[i] > 2)
            {
                for (int p = 0; p < 3; p++)
                    stageKeys[i, p].SetActive(true);



            }
            else if (k[i] > 1)
            {
                for (int p = 0; p < 2; p++)
                    stageKeys[i, p].SetActive(true);


            }

            else if (k[i] > 0)
            {
                for (int p = 0; p < 1; p++)
                    stageKeys[i, p].SetActive(true);

            }

        }


        // Clearing all five first lets the checks below leave exactly the needed locks; a P_Stage
        // of 6 or more leaves none.
        lockKeys[0].SetActive(false);
        lockKeys[1].SetActive(false);
        lockKeys[2].SetActive(false);
        lockKeys[3].SetActive(false);
        lockKeys[4].SetActive(false);

        // Each page from P_Stage onward stays locked; for example, P_Stage 3 leaves lockKeys 2 to
        // 4 visible.
        if (SaveLoadController.control.P_Stage < 6)
            lockKeys[4].SetActive(true);
        if (SaveLoadController.control.P_Stage < 5)
            lockKeys[3].SetActive(true);
        if (SaveLoadController.control.P_Stage < 4)
            lockKeys[2].SetActive(true);
        if (SaveLoadController.control.P_Stage < 3)
            lockKeys[1].SetActive(true);
        if (SaveLoadController.control.P_Stage < 2)
            lockKeys[0].SetActive(true);





    }



}


/// <summary>
/// One level's saved state: whether it is open, its hearts and whether its key is collected.
/// </summary>
[System.Serializable]
public class LevelStructure
{
    public bool open;
    public int levelHearts;
    public bool levelKeys;
}


[System.Serializable]
public class LevelsPlaning
{

    public LevelStructure[] levels;

    /// <summary>
    /// The array slots start null, so each must be assigned before any getter or setter runs;
    /// indexes outside 0 to 29 throw.
    /// </summary>
    public LevelsPlaning()
    {
        levels = new LevelStructure[30];
    }



    public bool GetLevelStatus(int levelNumber)
    {
        return levels[levelNumber].open;
    }

    public int GetLevelHearts(int levelNumber)
    {
        return levels[levelNumber].levelHearts;
    }
    public bool GetLevelKey(int levelNumber)
    {
        return levels[levelNumber].levelKeys;
    }

    public void SetLevelStatus(int levelNumber, bool status)
    {
        levels[levelNumber].open = status;
    }
    public void SetLevelHearts(int levelNumber, int hearts)
    {
        levels[levelNumber].levelHearts = hearts;
    }

    /// <summary>
    /// Keys can only be set here, never cleared.
    /// </summary>
    public void SetLevelKey(int levelNumber)
    {
        levels[levelNumber].levelKeys = true;
    }
    /// <summary>
    /// Clears hearts and open flags for all 30 levels but leaves collected keys as they are.
    /// </summary>
    public void ResetAllLeveles()
    {
        for (int i = 0; i < 30; i++)
        {

            levels[i].levelHearts = 0;
            levels[i].open = false;
        }
    }
}
