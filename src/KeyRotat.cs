/*
 * Turns the object by speed degrees on every physics step, unconditionally.
 */
using UnityEngine;

public class KeyRotat : MonoBehaviour {
	public float speed = 5f;
	// Use this for initialization
	private void Start () 
	{
	

	}
	
	private void FixedUpdate () 
	{
		gameObject.transform.Rotate(transform.up,speed);	

	}
}
