/*
 * Edit-mode helper that draws a disabled text area over a rectangle given in normalized screen
 * coordinates, and removes itself when the game is playing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorRectDrawer : MonoBehaviour
{
    void Awake()
    {
        if (Application.isPlaying)
            this.DestroyObj(this);
    }
    Rect _rect;
    public Rect rect
    {
        get { return _rect; }
        set { _rect = value; }
    }
    void OnGUI()
    {
        // Flips from a bottom-left origin to GUI's top-left origin. Example: y 0.1 and height 0.2
        // on a 1000-pixel-high screen put the top edge at 700.
        var r = new Rect(_rect.x * Screen.width, (1 - _rect.y - _rect.height) * Screen.height, _rect.width * Screen.width, _rect.height * Screen.height);
        GUI.enabled = false;
        GUI.TextArea(r, string.Empty);
    }
}
