using UnityEngine;

public class MoveDown : MonoBehaviour {


    public float Speed = 0.02f;
    public float destination = -30;


	// Use this for initialization
	void Start () {
     
	}
	
	// Update is called once per frame
	void Update () {
     
        // Moving a fraction of the remaining gap each frame eases in and never lands exactly on
        // the destination.
        transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, destination), (Time.deltaTime * Speed));
	
	}
}
