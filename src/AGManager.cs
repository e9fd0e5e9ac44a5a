/*
 * Runs the Vuforia AR camera and turns camera frames into photos. Update waits
 * INITIALIZATION_DELAY seconds after Vuforia reports it is initialized, then switches the camera
 * off. From then on, ArEnabled starts and stops the device; starting it also marks state dirty, so
 * autofocus and the frame format are requested again. takeShot gets a texture from
 * AGCameraImageReader. finalizeShot draws that texture into a RenderTexture, renders the AR camera
 * over it, and reads the result back as LastPhoto. The static Instance set in Awake is how other
 * components, such as CameraMenuManager, reach this object.
 */
using System;
using UnityEngine;
using Vuforia;

public class AGManager : MonoBehaviour, ITrackerEventHandler
{
    /// <summary>
    /// Seconds that Update counts down once Vuforia is initialized; timeToInitialize starts from
    /// this value.
    /// </summary>
    public const float INITIALIZATION_DELAY = .1f;
    /// <summary>
    /// Assigned in Awake, so if several instances exist, the last one to run Awake is the one kept.
    /// </summary>
    public static AGManager Instance;
    /// <summary>
    /// Turns true only once the countdown goes below zero; at exactly zero it is still false.
    /// </summary>
    private bool initialized { get { return timeToInitialize < 0; } }
    private bool cameraEnabled = true;
    /// <summary>
    /// Example: starting at 0.1 with 0.04 s frames, three decrements give -0.02, and initialized
    /// turns true on the third frame.
    /// </summary>
    private float timeToInitialize = INITIALIZATION_DELAY;
    public Camera arCamera;
    /// <summary>
    /// Start sets this and m_unityPixelFormat as a pair (RGB888 with RGB24, GRAYSCALE with Alpha8).
    /// takeShot1 copies the Vuforia image into a texture of the Unity format, so the two must
    /// describe the same pixel layout.
    /// </summary>
    private Image.PIXEL_FORMAT m_PixelFormat = Image.PIXEL_FORMAT.RGB888;
    private TextureFormat m_unityPixelFormat = TextureFormat.RGB24;
    /// <summary>
    /// Cached torch state; the getter returns this field without asking the device.
    /// </summary>
    private bool flashLightOpen = false;
    private Texture2D lastTexture;
    /// <summary>
    /// Set by setDirty; Update keeps calling SetFocusMode each frame while AR is enabled, until the
    /// call returns true.
    /// </summary>
    private bool needFocus;

    void Awake()
    {
        Instance = this;
    }

    public bool FlashLightOpen
    {
        set
        {
            flashLightOpen = value;
            // The field is stored before the device call, so the getter reports the requested
            // value whatever the device call returns.
            CameraDevice.Instance.SetFlashTorchMode(flashLightOpen);
        }
        get
        {
            return flashLightOpen;
        }
    }

    void Start()
    {
        // iOS and Android register RGB888 frames copied into RGB24 textures; every other platform,
        // the editor included, uses GRAYSCALE frames in Alpha8 textures.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                m_PixelFormat = Image.PIXEL_FORMAT.RGB888;
                m_unityPixelFormat = TextureFormat.RGB24;
                break;
            case RuntimePlatform.Android:
                m_PixelFormat = Image.PIXEL_FORMAT.RGB888;
                m_unityPixelFormat = TextureFormat.RGB24;
                break;

            default:
                m_PixelFormat = Image.PIXEL_FORMAT.GRAYSCALE;
                m_unityPixelFormat = TextureFormat.Alpha8;
                break;
        }

        // The tracker handler is registered only when arCamera is assigned; otherwise qbehaviour
        // stays null, and the methods that call GetViewportRectangle or GetSurfaceOrientation on
        // it depend on it.
        if (arCamera)
        {
            qbehaviour = arCamera.GetComponentInParent<QCARBehaviour>();
            qbehaviour.RegisterTrackerEventHandler(this);
        }

        resetArCamera();
    }

    void resetArCamera()
    {
    }

    private void printSomeDateTimes()
    {
        Debug.Log(DateTime.Now.ToShortDateString());
        Debug.Log(DateTime.Now.ToLongDateString());
        Debug.Log(DateTime.Now.ToString("yyyy_MM_dd.HH_mm_ss_fff"));
    }

    public bool ArEnabled
    {
        get
        {
            return cameraEnabled;
        }
        set
        {
            // The torch is switched off on every change, in both directions, so a restarted camera
            // always begins with the torch off.
            FlashLightOpen = false;
            if (value)
            {
                CameraDevice.Instance.Start();
                // Marking dirty makes Update request continuous autofocus again and makes
                // OnTrackablesUpdated register the frame format again.
                setDirty();
                Debug.Log("ar enabled");
            }
            else
            {
                CameraDevice.Instance.Stop();
                Debug.Log("ar disabled");
            }
            // The field is updated after the device call, so while Start or Stop runs, the getter
            // still returns the old value.
            cameraEnabled = value;
        }
    }

    void resetLevel()
    {
    }

    /// <summary>
    /// On pause, remembers whether AR was on and stops it; on resume, restarts it only if it was
    /// on. Example: pausing with the camera running sets previouslyEnabled to true and stops the
    /// camera; resuming sets ArEnabled back to true.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            resetLevel();
            if (ArEnabled)
            {
                previouslyEnabled = true;
                ArEnabled = false;
            }
            else
            {
                previouslyEnabled = false;
            }
        }
        else
        {
            // Runs even when AR stays off; format registration still waits, because
            // OnTrackablesUpdated checks ArEnabled first.
            setDirty();
            if (previouslyEnabled)
            {
                ArEnabled = true;
            }
        }
    }



    /// <summary>
    /// Clears format registration and the image-info log flag and asks for focus again; everything
    /// cleared here is redone lazily by OnTrackablesUpdated and Update.
    /// </summary>
    private void setDirty()
    {
        needFocus = true;
        m_RegisteredFormat = false;
        m_LogInfo = false;
        resetArCamera();
    }

    /// <summary>
    /// Becomes true once a frame format is accepted; the debug panel offers "take shot" only after
    /// that.
    /// </summary>
    private bool m_RegisteredFormat = false;
    private bool m_LogInfo = false;

    /// <summary>
    /// Called by Vuforia after each tracker update. While AR is enabled, it retries SetFrameFormat
    /// on every call until the call succeeds; UNKNOWN_FORMAT counts as registered without calling
    /// the device.
    /// </summary>
    public void OnTrackablesUpdated()
    {
        if (!m_RegisteredFormat && ArEnabled)
        {
            if (m_PixelFormat == Image.PIXEL_FORMAT.UNKNOWN_FORMAT || CameraDevice.Instance.SetFrameFormat(m_PixelFormat, true))
            {
                m_RegisteredFormat = true;
                Debug.Log("format registered");
            }
        }

        // Logs the image size, buffer size and stride once, then clears the flag; while no image
        // is available, it logs the "not available" message on every update.
        if (m_LogInfo)
        {
            var camera = CameraDevice.Instance;
            var image = camera.GetCameraImage(m_PixelFormat);
            if (image == null)
            {
                Debug.Log(m_PixelFormat + " image is not available yet");
            }
            else
            {
                string logInfo = m_PixelFormat + " image: \n";
                logInfo += "  size: " + image.Width + "x" + image.Height + "\n";
                logInfo += "  bufferSize: " + image.BufferWidth + "x" + image.BufferHeight + "\n";
                logInfo += "  stride: " + image.Stride;
                Debug.Log(logInfo);

                m_LogInfo = false;
            }
        }
    }

    /// <summary>
    /// Debug panel laid out 360 virtual units wide through beginGUI and endGUI; it is drawn only
    /// after initialization.
    /// </summary>
    void yOnGUI()
    {
        // A non-null t is a captured texture that has not been composed yet; finalizeShot(false)
        // uses res and the screen orientation, then destroys t and clears it.
        if (t)
        {
            finalizeShot(false);
        }
        if (initialized)
        {
            var spent = beginGUI(360);
            if (GUILayout.Button("toggle"))
            {
                ArEnabled = !ArEnabled;
                if (!ArEnabled)
                {
                    resetLevel();
                }
            }
            if (m_RegisteredFormat)
            {
                if (GUILayout.Button("take shot"))
                {
                    takeShot(null);
                }
            }
            if (GUILayout.Button("test quad"))
            {
                testQuad();
            }
            if (GUILayout.Button("print active cameras"))
            {
                printActiveCameras();
            }
            var currVideoModeData = videoRes;
            GUILayout.Label("resolution: " + currVideoModeData.width + " " + currVideoModeData.height);
            GUILayout.Label(string.Empty + qbehaviour.GetViewportRectangle());
            endGUI(); 
        }
    }

    private void testQuad()
    {
        instantiateQuad(arCamera.transform, null);
    }
    private void printActiveCameras()
    {
        Camera[] cams = Camera.allCameras;
        foreach (Camera c in cams)
        {
            Debug.Log(c);
        }
    }

    /// <summary>
    /// Starts from the camera video mode, falls back to the video texture size when the width is 0,
    /// then replaces the width with the height scaled to the screen aspect. Example: height 720 on
    /// a 1920x1080 screen gives 720*1920/1080 = 1280; the integer multiply comes first, so the
    /// result is truncated.
    /// </summary>
    private CameraDevice.VideoModeData videoRes
    {
        get
        {
            var res = CameraDevice.Instance.GetVideoMode();
            if (res.width == 0)
            {
                var vInfo = QCARRenderer.Instance.GetVideoTextureInfo();
                res.width = vInfo.textureSize.x;
                res.height = vInfo.textureSize.y;
            }
            res.width = res.height * Screen.width / Screen.height;
            return res;
        }
    }

    /// <summary>
    /// Blocks overlapping captures; it is cleared only inside the readImage callback.
    /// </summary>
    bool takingShot = false;
    private Texture2D t;
    /// <summary>
    /// Target size for finalizeShot(false); takeShot1 sets it.
    /// </summary>
    private CameraDevice.VideoModeData res;
    private bool previouslyEnabled;
    public Transform quadGameobjectRes;
    public Material unlitMaterial;

    /// <summary>
    /// Returns false while a capture is running; otherwise it starts the asynchronous read and
    /// returns true at once. The callback composes the photo at the texture's own size, runs
    /// onFinish, and only then clears takingShot, so a takeShot call made from inside onFinish
    /// returns false.
    /// </summary>
    public bool takeShot(Action onFinish)
    {
        if (takingShot)
        {
            return false;
        }
        takingShot = true;
        AGCameraImageReader.readImage(0, 0, arCamera, (Texture tex) =>
        {
            t = (Texture2D)tex;
            finalizeShot(true);
            if (onFinish != null)
            {
                onFinish();
            }
            takingShot = false;
        });
        return true;
    }
    /// <summary>
    /// Copies the current Vuforia camera image into t. With UNKNOWN_FORMAT it registers four
    /// formats and reads RGBA8888; otherwise it reads the configured format, and if that gives no
    /// image it registers the format and tries once more. It returns false if there is still no
    /// image.
    /// </summary>
    public bool takeShot1()
    {
        var format = m_PixelFormat;
        if (m_PixelFormat == Image.PIXEL_FORMAT.UNKNOWN_FORMAT)
        {
            format = Image.PIXEL_FORMAT.RGBA8888;
            CameraDevice.Instance.SetFrameFormat(Image.PIXEL_FORMAT.RGBA8888, true);
            CameraDevice.Instance.SetFrameFormat(Image.PIXEL_FORMAT.RGB888, true);
            CameraDevice.Instance.SetFrameFormat(Image.PIXEL_FORMAT.RGB565, true);
            CameraDevice.Instance.SetFrameFormat(Image.PIXEL_FORMAT.GRAYSCALE, true);
        }
        Image image = CameraDevice.Instance.GetCameraImage(format);

        if (image == null)
        {
            CameraDevice.Instance.SetFrameFormat(m_PixelFormat, true);
            image = CameraDevice.Instance.GetCameraImage(format);
        }
        if (image == null)
        {
            Debug.Log("man");
            return false;
        }
        t = new Texture2D(image.Width, image.Height, m_unityPixelFormat, false);
        t.filterMode = FilterMode.Point;
        image.CopyToTexture(t);
        t.Apply();
        // res starts as the image size, with width and height swapped in portrait so they follow
        // the screen.
        res = new CameraDevice.VideoModeData();
        res.width = image.Width;
        res.height = image.Height;
        {
            var orie = qbehaviour.GetSurfaceOrientation();
            if (orie == ScreenOrientation.Portrait || orie == ScreenOrientation.PortraitUpsideDown)
            {
                int k = res.width;
                res.width = res.height;
                res.height = k;
            }
        }

        // Crops res to the screen aspect while keeping the side that fits. Example: a 1280x720
        // image on a 1920x1200 screen gives 1920*720 < 1200*1280, so width = 1920*720/1200 = 1152,
        // and the result is 1152x720.
        int x = Screen.width;
        int y = Screen.height;
        if(x*res.height<y*res.width){
            res.width = x * res.height/y;
        }
        else {
            res.height = y * res.width/x;
        }
        finalizeShot(false);
        return true;
    }

    /// <summary>
    /// Logs every loaded texture with its size, then each root transform as an indented tree; roots
    /// that carry a UIPanel log only their name.
    /// </summary>
    private void printHierarchy()
    {
        var all = FindObjectsOfType(typeof(Texture)) as Texture[];
        var sb = new System.Text.StringBuilder();
        foreach (var texture in all)
        {
            sb.Append(texture.name);
            sb.Append(": ");
            sb.Append(texture.width);
            sb.Append("x");
            sb.Append(texture.height);
            sb.Append("\r\n");
        }
        var tr = FindObjectsOfType(typeof(Transform)) as Transform[];
        foreach (var obj in tr)
        {
            if (obj.parent == null)
            {
                if (!obj.GetComponent<UIPanel>())
                {
                    printTree(0, obj, sb);
                }
                else
                {
                    sb.Append(obj.name);
                }
                sb.Append("\r\n");
            }
        }
        Debug.Log(sb);
    }

    /// <summary>
    /// Depth-first, one space of indent per level, with each node's name followed by its component
    /// type names.
    /// </summary>
    private void printTree(int indexnt, Transform tr, System.Text.StringBuilder sb)
    {
        sb.Append(new string(' ', indexnt));
        sb.Append(tr.name);
        foreach (Component com in tr.GetComponents<Component>())
        {
            sb.Append(" ");
            sb.Append(com.GetType().Name);
        }
        sb.Append("\r\n");
        for (int i = 0; i < tr.childCount; i++)
        {
            printTree(indexnt + 1, tr.GetChild(i), sb);
        }
    }

    /// <summary>
    /// Saved by beginGUI and restored by endGUI, so the two calls must be paired; a second beginGUI
    /// before endGUI overwrites the saved matrix.
    /// </summary>
    private static Matrix4x4 originalMatrix;

    /// <summary>
    /// Needs t to be non-null, and also res when ignoreOriantation is false. It destroys t,
    /// replaces LastPhoto with the composed image, and restores the camera's culling mask, clear
    /// flags and target texture.
    /// </summary>
    private void finalizeShot(bool ignoreOriantation = false)
    {
        RenderTexture rt;
        if (ignoreOriantation)
        {
            rt = new RenderTexture(t.width, t.height, 16);
            Graphics.SetRenderTarget(rt);
            Graphics.DrawTexture(new Rect(0, 0, t.width, t.height), t);
        }
        else
        {
            rt = new RenderTexture(res.width, res.height, 16);
            var orie = qbehaviour.GetSurfaceOrientation();
            Graphics.SetRenderTarget(rt);
            GL.PushMatrix();
            // Left is res.width and right is 0, bottom is res.height and top is 0, so both pixel
            // axes are reversed compared with a 0-to-size mapping.
            GL.LoadPixelMatrix(res.width, 0, res.height, 0);
            Matrix4x4 nativeRotation;

            // Rotation about Z for each orientation: LandscapeRight none, LandscapeLeft 180,
            // Portrait 90, PortraitUpsideDown -90; any other value gets none.
            switch (orie)
            {
                case ScreenOrientation.LandscapeLeft:
                    nativeRotation = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 180)), new Vector3(1, 1, 1));
                    break;
                case ScreenOrientation.LandscapeRight:
                    nativeRotation = Matrix4x4.identity;
                    break;
                case ScreenOrientation.Portrait:
                    nativeRotation = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 90)), new Vector3(1, 1, 1));
                    break;
                case ScreenOrientation.PortraitUpsideDown:
                    nativeRotation = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, -90)), new Vector3(1, 1, 1));
                    break;

                default:
                    nativeRotation = Matrix4x4.identity;
                    break;
            }
            // In the product delta * nativeRotation * shift, a point is transformed by shift
            // first, which is built from minus half of t's size, then rotated, then transformed by
            // delta, which is built from half of res's size.
            Matrix4x4 shift = MonoBehaviourExtension.newPositionMatrix(-t.width * .5f, -t.height * .5f, 0);
            Matrix4x4 delta = MonoBehaviourExtension.newPositionMatrix(res.width * .5f, res.height * .5f, 0);
            GL.MultMatrix(delta * nativeRotation * shift);
            Graphics.DrawTexture(new Rect(0, 0, t.width, t.height), t);
            GL.PopMatrix();
        }
        // The source texture is destroyed here, so callers must not keep a reference to t.
        GameObject.Destroy(t);
        t = null;

        // While it renders into rt, the AR camera uses this culling mask, so only those layers are
        // drawn over the photo; the old mask and clear flags are restored after the read.
        int filterMask = unchecked((int)0xA0000000);
        int oldMask = arCamera.cullingMask;
        var oldClearFlags = arCamera.clearFlags;
        arCamera.cullingMask = filterMask;
        arCamera.clearFlags = CameraClearFlags.Depth;
        arCamera.targetTexture = rt;

        // Only depth is cleared while the camera renders into rt, so the frame drawn there is kept.
        arCamera.Render();
        RenderTexture.active = rt;
        // ReadPixels reads from RenderTexture.active, so rt is made active for the read and reset
        // to null afterwards.
        var tex = new Texture2D(rt.width, rt.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
        tex.Apply();
        RenderTexture.active = null;
        arCamera.targetTexture = null;
        arCamera.cullingMask = oldMask;
        arCamera.clearFlags = oldClearFlags;

        Destroy(rt);
        setLastTexture(tex);
        if (quad)
        {
            Destroy(quad.gameObject);
            quad = null;
        }
    }
    private Transform quad;
    /// <summary>
    /// Owned by this object: the next shot destroys it in setLastTexture, so holders must not keep
    /// it past that.
    /// </summary>
    public Texture2D LastPhoto
    {
        get
        {
            return lastTexture;
        }
    }

    /// <summary>
    /// The previous texture is passed to DestroyObj before being replaced; a null previous texture
    /// is skipped.
    /// </summary>
    private void setLastTexture(Texture2D t)
    {
        if (lastTexture != null)
        {
            this.DestroyObj(lastTexture);
        }
        lastTexture = t;
    }

    /// <summary>
    /// Parents a quad to the camera 10 units short of the far clip plane and scales it so its width
    /// equals that distance, keeping the viewport aspect. Example: a 1280x720 viewport at distance
    /// 990 gives a scale of 990 x 556.875. Setting mainTexture changes the shared unlitMaterial for
    /// all its users; with a null t, the material keeps its previous texture.
    /// </summary>
    private Transform instantiateQuad(Transform arCameraTr, Texture t)
    {
        var faraway = arCamera.farClipPlane - 10;
        var xLeftBottomCorner = Layer.getLeftBottomCornerPos(faraway, arCamera, Vector2.zero);
        var viewport = qbehaviour.GetViewportRectangle().size;
        viewport = viewport * faraway / (viewport.x);
        var quad = Instantiate(quadGameobjectRes) as Transform;
        var com = quad.GetComponentInChildren<MeshRenderer>();
        com.sharedMaterial = unlitMaterial;
        if (t)
        {
            unlitMaterial.mainTexture = t;
        }
        quad.parent = arCameraTr;
        quad.localPosition = new Vector3(0, 0, faraway);
        quad.localRotation = Quaternion.identity;
        quad.localScale = new Vector3(viewport.x, viewport.y, viewport.x);
        return quad;
    }

    /// <summary>
    /// The name embeds the local time with millisecond precision, in the same format as
    /// printSomeDateTimes.
    /// </summary>
    string generateImageName(){
        return "ataturk" + DateTime.Now.ToString("yyyy_MM_dd.HH_mm_ss_fff") + ".png";
    }

    public void saveTexture(Texture2D t)
    {
        EvlalioPlugin.SaveToPhotos(t, generateImageName());
    }

    /// <summary>
    /// Before initialization, the countdown advances only while QCARManager reports Initialized; on
    /// the frame it crosses zero, AR is switched off. After that, Update only retries autofocus.
    /// </summary>
    void Update()
    {
        if (!initialized)
        {
            if (Vuforia.QCARManager.Instance.Initialized)
            {
                timeToInitialize -= Time.deltaTime;
                if (initialized)
                {
                    ArEnabled = false;
                }
            }
        }
        else
        {
            if (ArEnabled && needFocus)
            {
                var camera = CameraDevice.Instance;
                bool focusMode = camera.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
                if (focusMode)
                {
                    needFocus = false;
                }
            }
        }
    }
    /// <summary>
    /// Scales IMGUI so that desiredWidth virtual units span the screen width, and returns the area
    /// size. Example: Screen.width 1080 with 360 gives a ratio of 3; with a main camera aspect of
    /// 0.5625, the area is 360x640. It needs Camera.main and a later endGUI.
    /// </summary>
    internal static Vector2 beginGUI(float desiredWidth)
    {
        float ratio = Screen.width / desiredWidth;
        originalMatrix = GUI.matrix;
        GUI.matrix = Matrix4x4.Scale(new Vector3(ratio, ratio, ratio));

        GUILayout.BeginArea(new Rect(0, 0, desiredWidth, desiredWidth / Camera.main.aspect));
        return new Vector2(desiredWidth, desiredWidth / Camera.main.aspect);
    }
    internal static void endGUI()
    {
        GUILayout.EndArea();
        GUI.matrix = originalMatrix;
    }
    private QCARBehaviour qbehaviour;

    /// <summary>
    /// Part of ITrackerEventHandler; nothing is done here.
    /// </summary>
    public void OnInitialized()
    {
    }
}
