using UnityEngine;

public class LineScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
  
        // Draws the line on the "Target" sorting layer at order 4, so it sorts by layer and order
        // rather than by depth.
        gameObject.GetComponent<LineRenderer>().sortingLayerName = "Target";
        gameObject.GetComponent<LineRenderer>().sortingOrder = 4; 
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
