/*
 * Central dispatcher that turns touches, or the left mouse button when there are no touches, into
 * press, move and release calls on registered Button4 components. Buttons live in a list that is
 * re-sorted by priority whenever Dirty is set. Each active pointer id maps to a group holding the
 * buttons it pressed and one event-args object reused for that pointer's later calls. A press
 * walks the sorted list until a holdInput button accepts it. A move lets each pressed button drop
 * focus, which re-offers the press to the other buttons. A release removes the group and calls
 * cursorUp on its buttons. The instance is created lazily by Singelton and kept across scene
 * loads.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Text;
[ExecuteInEditMode]
public class ButtonManager : MonoBehaviour {
    static ButtonManager singelton;
    List<Button4> buttons;
    Dictionary<int, ButtonGroup> pressedButtons;
    public bool Dirty { get; set; }
    private Transform camtr;
    /// <summary>
    /// Key for the mouse pointer in pressedButtons, stored alongside touch finger ids.
    /// </summary>
    const int mouseId = 1000;
	void Update () {
        // Because of ExecuteInEditMode, an instance that updates outside play mode destroys its
        // own object.
        if(!Application.isPlaying)
        {
            Debug.Log("destroying singelton");
            DestroyImmediate(gameObject);
        }
		// Sorting happens here, once before this frame's dispatch, rather than on every add or
		// priority change.
		if(Dirty)
        {
            buttons.Sort();
            Dirty = false;
        }
        if (Input.touchCount > 0)
        {
            
            // Stationary touches are dispatched as moves too, so focus loss is rechecked every
            // frame a finger is held down.
            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        handlePress(touch.fingerId,screenPointToRay(touch.position),touch.position);
                        break;
                    case TouchPhase.Ended: 
                        handleRelease(touch.fingerId,screenPointToRay(touch.position),touch.position);
                        break;
                    case TouchPhase.Canceled:
                        handleRelease(touch.fingerId,screenPointToRay(touch.position),touch.position,true);
                        break;
                    case TouchPhase.Moved:
                        handleMove(touch.fingerId,screenPointToRay(touch.position),touch.position);
                        break;
                    case TouchPhase.Stationary:
                        handleMove(touch.fingerId, screenPointToRay(touch.position),touch.position);
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            // Down, up and held are checked independently, so a frame with a mouse-down also runs
            // a move for the same pointer.
            if (Input.GetMouseButtonDown(0))
            {
                handlePress(mouseId,screenPointToRay(Input.mousePosition),Input.mousePosition);
            }
            if(Input.GetMouseButtonUp(0))
            {
                handleRelease(mouseId,screenPointToRay(Input.mousePosition),Input.mousePosition);
            }
            if(Input.GetMouseButton(0))
            {
                handleMove(mouseId, screenPointToRay(Input.mousePosition),Input.mousePosition);
            }
            
        }
	}
    Ray screenPointToRay(Vector3 pos)
    {
        var cam = Camera.main;
        var res = cam.ScreenPointToRay(pos);
        // For perspective cameras, the ray origin is replaced by the camera transform cached at
        // level start instead of the near-plane point.
        if(!cam.orthographic)
            res.origin = camtr.position;
        return res;
    }
    bool tryGetRay(int id, out Ray ray)
    {
        ButtonGroup bg;
        var res = pressedButtons.TryGetValue(id, out bg);
        ray = bg.args.ray;
        return res;
    }
    void handlePress(int id, Ray r, Vector2 screenPos, Button4 ignoreButton = null)
    {
        var args = new ButtonEventArgs(r,id,screenPos);
        var pressed = new List<Button4>();
        // Any earlier group for this id is replaced. The group gets its own args instance,
        // separate from the one passed to cursorDown, and its list fills as buttons accept the
        // press.
        pressedButtons[id] = new ButtonGroup(pressed, new ButtonEventArgs(r, id, screenPos));
        foreach (var b in buttons)
        {
            // Disabled or inactive buttons are skipped. ignoreButton keeps a button that has just
            // lost focus out of the re-press.
            if (b != ignoreButton && b.enabled && b.gameObject.activeInHierarchy && b.cursorDown(args))
            {
                pressed.Add(b);
                if(b.holdInput)
                    break;
            }
        }
    }
    void handleMove(int id, Ray r, Vector2 screenPos)
    {
        ButtonGroup bg;
        if (pressedButtons.TryGetValue(id,out bg))
        {
            // The group's shared args are updated in place, so later cursor and release calls see
            // the newest ray and position.
            bg.args.ray = r;
            bg.args.screenPos = screenPos;
            foreach (var b in bg.buttons)
            {
                bool move = b.cursorMoved(bg.args);
                if (!move)
                {
                    // On focus loss the pointer is first re-pressed on the other buttons, which
                    // replaces this id's group, and then the losing button gets a cancelled
                    // cursorUp so it does not click. Example: dragging off a holdInput button
                    // hands the pointer to the next button in priority order that the ray hits.
                    bg.args.touchCancel = true;
                    handlePress(id, r, screenPos, b);
                    b.cursorUp(bg.args);
                    bg.args.touchCancel = false;
                }
            }
        }
    }
    void handleRelease(int id, Ray r, Vector2 screenPos, bool cancel = false)
    {
        ButtonGroup bg;
        if(pressedButtons.TryGetValue(id,out bg))
        {
            bg.args.screenPos = screenPos;
            bg.args.touchCancel = cancel;
            // The id's group is dropped, then each button it pressed gets cursorUp with the final
            // ray; a cancelled touch carries touchCancel, so no click fires.
            pressedButtons.Remove(id);
            bg.args.ray = r;
            foreach(var b in bg.buttons)
            {
                b.cursorUp(bg.args);
            }
        }
    }
    public static ButtonManager Singelton
    {
        get
        {
            if (singelton == null)
            {
                // Creates a new GameObject for the manager and marks it to survive scene loads.
                singelton = new GameObject("button manager").AddComponent<ButtonManager>();
                DontDestroyOnLoad(Singelton.gameObject);
                // Caches the camera transform; the button list and pressed map are created here,
                // after AddComponent has already returned.
                singelton.levelStarted();
                singelton.buttons = new List<Button4>();
                singelton.pressedButtons = new Dictionary<int, ButtonGroup>();
            }
            return singelton;
        }
    }
    void OnLevelWasLoaded(int level)
    {
        levelStarted();
    }
    /// <summary>
    /// Caches the main camera's transform for perspective rays; if there is no main camera, the
    /// previous value is kept.
    /// </summary>
    void levelStarted()
    {
        if (singelton)
            if (Camera.main)
                singelton.camtr = Camera.main.transform;
    }
    public void addButton(Button4 button)
    {
        buttons.Add(button);
        Dirty = true;
    }
    public int ButtonCount
    {
        get
        {
            return buttons.Count;
        }
    }
    public void removeButton(Button4 button)
    {
        // A pending sort is applied before removal; the Dirty reset is skipped when the manager
        // object has already been destroyed.
        if (Dirty)
        {
            buttons.Sort();
            if (this)
            {
                Dirty = false;
            }


        }
        for(int i = 0; i < buttons.Count; i++)
        {
            if(buttons[i] == button)
            {
                buttons.RemoveAt(i);
            }
        }
    }
    void printPriorities()
    {
        var sb = new StringBuilder();
        foreach(var b in buttons)
        {
            sb.Append(string.Empty + b.Priority + " ");
        }
        Debug.Log(sb);
    }
    /// <summary>
    /// Buttons pressed by one pointer id, plus the args object reused for that pointer's moves and
    /// release.
    /// </summary>
    class ButtonGroup
    {
        public List<Button4> buttons;
        public ButtonEventArgs args;
        public ButtonGroup(List<Button4> buttons, ButtonEventArgs args)
        {
            this.args = args;
            this.buttons = buttons;
        }
    }
}
