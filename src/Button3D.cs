/*
 * Partial button component whose state is recomputed each frame by Button3DStateUpdate. That call
 * receives the collider, the previous state, last frame's touch count and a finger id that
 * persists between frames. When it reports a click, onClick is raised.
 */
using UnityEngine;
using System;

public partial class Button3D : MonoBehaviour {
    public ButtonState state;
    public event EventHandler<System.EventArgs> onClick;
    int previousTouchCount;
    int fingerid;
    public object pocket;
    // Use this for initialization
    void Start()
    {
        state = ButtonState.idle;
    }

    // Update is called once per frame
    void Update()
    {
        bool yesClick;
        Vector3 hitPos;
        state = Button3DStateUpdate(GetComponent<Collider>(), state, previousTouchCount, ref fingerid, out yesClick, out hitPos);
        if(yesClick && onClick != null)
        {
            onClick(this, new System.EventArgs());
        }
        // Stored after the state update, so the next frame's call compares against this frame's
        // touch count.
        previousTouchCount = Input.touchCount;
    }

}
