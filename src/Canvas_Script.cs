using UnityEngine;

public class Canvas_Script : MonoBehaviour {

    public GameObject next_Butt;
    public GameObject replay_Butt;

	// Use this for initialization
	void Start () {
     
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Shows the next and replay buttons together; nothing in this class hides them again.
    /// </summary>
    public void Win()
    {
        next_Butt.SetActive(true);
        replay_Butt.SetActive(true);
    }
}
