using UnityEngine;

public class UI_Manager : MonoBehaviour {

	// Use this for initialization
	void Start () {
     
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void LoadLevel(int levelNum) {
        // Locked levels ignore the click; level n is built as scene n+1, since scene 0 is the
        // video.
        if (SaveLoadController.control.levels.GetLevelStatus(levelNum))
            Application.LoadLevel(levelNum + 1);
    }

    public void Load_Landing_Page()
    {
        Application.LoadLevel(32);
    }
}
