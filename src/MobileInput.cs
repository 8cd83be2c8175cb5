/*
 * Tracks a single mouse or touch drag. Each frame Update first clears release and direction. A
 * press stores the start position. While held, direction is the drag in screen pixels. On the
 * frame the button is let go, release is true and direction holds the final drag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobileInput : MonoSingleton<MobileInput>
{

    //mobile input
    public bool release = false;
    public bool hold = false;
    public Vector2 direction = Vector2.zero;
    public Vector2 MousePosInWorld;
    Vector2 startPosition;

    
    // Update is called once per frame
    void Update()
    {
        release = false;
        direction = Vector2.zero;

        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
            hold = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            release = true;
            hold = false;
            // hold is already false here, so on this frame the value comes only from this line.
            direction = (Vector2)Input.mousePosition - startPosition;
        }
        if (hold)
        {
            direction = (Vector2)Input.mousePosition - startPosition;
        }
        // Uses Camera.main, so a main camera must be present whenever Update runs.
        MousePosInWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
