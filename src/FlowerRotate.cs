/*
 * Spins the object by speed degrees each physics step, but only while Rotate_ has turned rotation
 * on.
 */
using UnityEngine;

public class FlowerRotate : MonoBehaviour {
	bool rotate;
	public float speed = 5f;

	// Use this for initialization
	void Start () {
		
	}
	
	private void FixedUpdate () {
		if (rotate)
		{
			transform.Rotate(transform.forward, speed);

		}
	}
	public void Rotate_(bool rot)
	{
		rotate = rot;
	}
}
