/*
 * Tracks the press state of a screen-space GUI texture and raises onClick. On Android and iPhone,
 * each frame the state simply mirrors whether any touch lies inside the texture's screen
 * rectangle, and no click is raised. On other platforms, a left-mouse press inside the rectangle
 * sets pressed, and the next release anywhere returns to idle and fires the click.
 */
using UnityEngine;

public class Button2D : MonoBehaviour {
    public GUITexture image;
    ButtonState state = ButtonState.idle;
    public event System.EventHandler<System.EventArgs> onClick;
    /// <summary>
    /// Arbitrary payload set through setPocket; Pocket&lt;T&gt; casts it back, so asking for a
    /// different type than was stored throws an invalid cast.
    /// </summary>
    object pocket;
	void Start () {
        image = GetComponent<GUITexture>();
	}
    public T Pocket<T>()
    {
        return (T)pocket;
    }
    public void setPocket(object p)
    {
        pocket = p;
    }
    bool pointerInside(Vector3 pos)
    {
        return image.GetScreenRect().Contains(pos);   
    }
    public ButtonState State
    {
        get { return state; }
    }
	void Update () {
        // On touch platforms, lifting the finger only resets the state to idle and never calls
        // performAction.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            bool pressed = false;
            foreach(var t  in Input.touches)
            {
                if(pointerInside(new Vector3(t.position.x,t.position.y,0)))
                {
                    pressed = true;
                    break;
                }
            }
            state = pressed?ButtonState.pressed:ButtonState.idle;
        }
        else
        {
            if (Input.GetMouseButtonDown(0) && state == ButtonState.idle && pointerInside(Input.mousePosition))
            {
                state = ButtonState.pressed;
            }
            else if (Input.GetMouseButtonUp(0) && state == ButtonState.pressed)
            {
                // Only the pressed state is checked here, not the pointer position, so releasing
                // outside the rectangle still clicks.
                state = ButtonState.idle;
                performAction();
            }
        }
	}
    public void performAction()
    {
        if(onClick != null)
        {
            onClick(this, new System.EventArgs());
        }
    }
}
