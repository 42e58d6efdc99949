using UnityEngine;

public class GameCanvas : MonoBehaviour
{
    private static GameCanvas s_instance = null;

    public Camera myUICameraPrefab = null;

    private Camera myUICamera = null;

    //---------------------------------
    // MonoBehavior functions
    //---------------------------------

    void Awake()
    {
        // A second GameCanvas (e.g. one reloaded with a scene) is destroyed without registering,
        // so only the first instance is kept alive and returned by GetCamera.
        if (s_instance)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            s_instance = this;
            DontDestroyOnLoad(gameObject);
            // Start with it being invisible..
            gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //---------------------------------
    // own functions:
    //---------------------------------
    
    public static void Destroy()
    {
        if (s_instance)
        {
            GameCanvas.s_instance.gameObject.BroadcastMessage("ReleaseAllTransitions");
            Destroy(GameCanvas.s_instance.gameObject);
        }
    }

    public static Camera GetCamera()
    {
        if (s_instance) return (s_instance.myUICamera);
        return (null);
    }

    public void AttachUICamera()
    {
        // Runs once: a second call would strip the mask again and spawn a duplicate camera.
        if (myUICamera != null)
        {
            return;
        }

        int cullingMask_with_UI = Camera.main.cullingMask;
        // One-bit mask for the "UI" layer; the main camera drops this bit and the UI camera keeps
        // only it, so each layer is drawn by exactly one camera.
        int mask = 1 << LayerMask.NameToLayer("UI");
        int cullingMask_without_UI = cullingMask_with_UI & (~mask);
        Camera.main.cullingMask = cullingMask_without_UI;

        // Parented to the main camera so the UI camera follows it.
        myUICamera = Instantiate(myUICameraPrefab, Camera.main.transform);
        myUICamera.cullingMask = mask;
        Canvas canvas = GetComponent<Canvas>();
        canvas.worldCamera = myUICamera;
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.planeDistance = 1.0f;
    }
}
