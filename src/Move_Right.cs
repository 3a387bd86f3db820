using UnityEngine;

public class Move_Right : MonoBehaviour {

    public float Speed = 0.02f;
    public float destination = -30;


	// Use this for initialization
	void Start () {
     
	}
	
	// Update is called once per frame
	void Update () {
     
        // Eases along x only, and like MoveDown it slows as it nears the destination.
        transform.position = Vector3.Lerp(transform.position, new Vector3(destination, transform.position.y), (Time.deltaTime * Speed));
	
	}
}
