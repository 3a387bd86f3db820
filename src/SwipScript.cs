/*
 * Pages horizontally between fixed x positions by swipe. currentPoz indexes pageXs; Update detects
 * a horizontal drag with the mouse on Windows platforms or the first touch elsewhere and passes it
 * to Swip, which steps the index within 0 to range. FixedUpdate then eases the object's x toward
 * that page each physics step. The score is hidden on page 6, and range grows from 5 to 6 once
 * LevelsPage reports the final pose.
 */
using UnityEngine;

public class SwipScript : MonoBehaviour
{

    int currentPoz;
    float[] pageXs;
    private float startX;
    private float endX;
    


    public GameObject controller;
    public GameObject score;

    private int range = 5;
    // Use this for initialization
    void Start()
    {

        // P_Stage 1 starts on page 0; P_Stage must be 1 to 8 for pageXs to be indexed safely.
        currentPoz = SaveLoadController.control.P_Stage - 1;
        pageXs = new float[8];
        pageXs[0] = -4.0842F;
        pageXs[1] = 12.028F;
        pageXs[2] = 28.731F;
        pageXs[3] = 44.411F;
        pageXs[4] = 60.726F;
        pageXs[5] = 76.602F;
        pageXs[6] = 92.934F;
        pageXs[7] = 92.9F;

    }

    // Update is called once per frame
    void Update()
    {

        // Page 6 is only reachable once range is 6.
        if (currentPoz == 6)
        {
             score.SetActive(false);
        }

        else
        {
            score.SetActive(true);
        }

        // Mouse drags need more than 100.22 pixels; pressing at 300 and releasing at 150 gives 150
        // and advances a page. Touch needs more than 150.22.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
        if (Input.GetMouseButtonDown(0))
        {


            startX = Input.mousePosition.x;

        }

        if (Input.GetMouseButtonUp(0))
        {
            endX = Input.mousePosition.x;
            if(Mathf.Abs( endX- startX) > 100.22f)
            Swip(startX, endX);
        }
        }
        else if (Input.touchCount > 0)
        {

            Touch touch = Input.touches[0];

            // Only the first touch is read, and only its start and end phases matter.
            switch (touch.phase)
            {

                case TouchPhase.Began:
                    startX = touch.position.x;

                    break;
                case TouchPhase.Ended:
                    endX = touch.position.x;
                    if (Mathf.Abs(endX - startX) > 150.22f)
                        Swip(startX, endX);


                    break;
            }
        }

        // range is only ever raised here, never lowered.
        if (controller.GetComponent<LevelsPage>().finalPoseActive)
        {
            range = 6;
        }

    }

    /// <summary>
    /// Each step covers a fixed share of the remaining gap, 5% on Windows platforms or 12%
    /// elsewhere; from x 0 toward 12.028 at 12% the first step reaches about 1.443. z is forced to
    /// -10.
    /// </summary>
    void FixedUpdate()
    {

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
        transform.position = new Vector3(Mathf.Lerp(transform.position.x, pageXs[currentPoz], 0.05f), transform.position.y, -10);
        }
        else
        {
         transform.position = new Vector3(Mathf.Lerp(transform.position.x, pageXs[currentPoz], 0.12f), transform.position.y, -10);
        }



    }

    /// <summary>
    /// Dragging left (start greater than end) moves to the next page, dragging right moves back,
    /// each clamped to 0 through range.
    /// </summary>
    private void Swip(float startX, float endX)
    {
        if (startX > endX)
        {

            if (currentPoz < range)
                currentPoz++;

        }
        else if (startX < endX)
        {
            if (currentPoz > 0)
                currentPoz--;


        }

    }
}
