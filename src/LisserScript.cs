using UnityEngine;

public class LisserScript : MonoBehaviour {

    /// <summary>
    /// The target must carry a LineRenderer, because Update reads one from it every frame while
    /// aiming.
    /// </summary>
    public GameObject target;

    /// <summary>
    /// Whether the player is aiming; only then does Update move the target.
    /// </summary>
    bool aiming;
	// Use this for initialization
  void Start () {
        target.SetActive(false);
        aiming = false;

	}
	
	// Update is called once per frame
	void Update () {

        if (aiming)
        {
            target.GetComponent<LineRenderer>().SetPosition(0, gameObject.transform.position);
            target.GetComponent<LineRenderer>().SetPosition(1, target.transform.position);

            // The first touch is used when there is one, and the mouse position otherwise.
            if(Input.touchCount > 0){
              // A depth of 10 places the target 10 units in front of the main camera.
              target.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10));
            }
            else{
          target.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            }
        }
        
	}

    public void Shoot()
    {
        aiming = false;
        target.SetActive(false);
    }

    public void ShowTarget()
    {
        aiming = true;
        target.SetActive(true);
    }
}
