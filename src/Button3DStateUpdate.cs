/*
 * Turns this frame's touch or mouse input into the next state of a button backed by one collider,
 * and reports whether that input completed a click. The caller keeps state, fingerid and
 * previousTouchCount between frames and passes them back in each frame, since the method itself
 * stores nothing. Every press and release is tested with hits, which casts a ray from the main
 * camera through the screen point.
 */
using UnityEngine;

public partial class Button3D {
    /// <summary>
    /// Stored in fingerid to mark a mouse press, so that only a mouse release can end it.
    /// </summary>
    const int mouseFinger = -1;
    /// <summary>
    /// A press on the collider makes the button pressed and remembers the finger; the release of
    /// that finger over the collider clicks. The mouse counts only when there were no touches in
    /// this frame or the last one.
    /// </summary>
    static ButtonState Button3DStateUpdate(Collider collider, ButtonState state, int previousTouchCount, ref int fingerid, out bool click, out Vector3 hitPos)
    {
        click = false;
        hitPos = Vector3.zero;
        if(Input.touchCount > 0 || previousTouchCount > 0)
        {
            for(int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                if(touch.phase == TouchPhase.Began && state == ButtonState.idle)
                {
                    if(hits(collider, touch.position, out hitPos))
                    {
                        fingerid = touch.fingerId;
                        state = ButtonState.pressed;
                    }
                }
                else if((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && state == ButtonState.pressed && touch.fingerId == fingerid)
                {
                    state = ButtonState.idle;
                    // A cancelled touch returns to idle without a click; an ended one clicks only
                    // if it lifts over the collider.
                    click = touch.phase == TouchPhase.Ended && hits(collider, touch.position, out hitPos);
                }
            }
        }
        else if(Input.GetMouseButtonDown(0) && state == ButtonState.idle)
        {
            if(hits(collider, Input.mousePosition, out hitPos))
            {
                fingerid = mouseFinger;
                state = ButtonState.pressed;
            }
        }
        else if(Input.GetMouseButtonUp(0) && state == ButtonState.pressed && fingerid == mouseFinger)
        {
            state = ButtonState.idle;
            click = hits(collider, Input.mousePosition, out hitPos);
        }
        return state;
    }

    static bool hits(Collider collider, Vector3 screenPos, out Vector3 hitPos)
    {
        RaycastHit hit;
        var res = collider.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, Mathf.Infinity);
        // On a miss the hit is left at its default, so hitPos reads as zero.
        hitPos = hit.point;
        return res;
    }

}
