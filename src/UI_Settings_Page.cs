/*
 * Shows and toggles the music and sound settings. Start copies both flags from
 * SaveLoadController.control and draws the buttons; each toggle flips the local flag, redraws so
 * one button of each pair is visible, then sends the new value to the controller.
 */
using UnityEngine;

public class UI_Settings_Page : MonoBehaviour {

    public GameObject active_Music_Butt;
    public GameObject inactive_Music_Butt;

    public GameObject active_Sfx_Butt;
    public GameObject inactive_Sfx_Butt;

    bool music = true;
    bool sfx = true;

	// Use this for initialization
	void Start () {
        music = SaveLoadController.control.music;

         sfx = SaveLoadController.control.sfx;
         Update_Buttons();
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// The local flags and buttons are not re-read after the reset.
    /// </summary>
    public void ResetAll()
    {
        SaveLoadController.control.ResetAll();
    }

    public void ChangeMusic()
    {
        // Redrawing before saving keeps the buttons tied to the local flag.
        music = !music;
        Update_Buttons();
       SaveLoadController.control.ChangeMusicSettings(music);
    }

    public void ChangeSFX()
    {
        sfx =! sfx;
        Update_Buttons();
        SaveLoadController.control.ChangeSFXSettings(sfx);
    }

    public void BackMainMenu()
    {
        Application.LoadLevel(32);
    }

    void Update_Buttons()
    {
        inactive_Music_Butt.SetActive(!music);
        active_Music_Butt.SetActive(music);

        inactive_Sfx_Butt.SetActive(!sfx);
        active_Sfx_Butt.SetActive(sfx);
    }
}
