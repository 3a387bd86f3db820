using UnityEngine;

public class PlayVideo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Plays the movie first; any input cancels it, and then the scene at index 32 loads.
        Handheld.PlayFullScreenMovie("comix_HD.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        Application.LoadLevel(32);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
