using UnityEngine;

public class Level_01_UIMANAGER : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    

    public void RestartTheLevel()
    {
        // Reloads the scene that is currently loaded, so the level starts again from its initial
        // state.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void PlayVideo()
    {
        // Scene index 0, the intro video, is loaded here.
        Application.LoadLevel(0);
    }
    public void MainMenu()
    {
        Application.LoadLevel(31);
    }

    public void Load_Landing_Page()
    {
        Application.LoadLevel(32);
    }

    public void Load_Settings()
    {
        Application.LoadLevel(33);
    }

    public void Load_Credits()
    {
        Application.LoadLevel(34);
    }
}
