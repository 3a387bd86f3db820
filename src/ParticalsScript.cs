using UnityEngine;

public class ParticalsScript : MonoBehaviour {

    public int order = 4;
	// Use this for initialization
	void Start () {
        // Sets the particle renderer's sorting order, 4 by default, so the particles draw above
        // sprites that have a lower order.
        gameObject.particleSystem.renderer.sortingOrder = order;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
