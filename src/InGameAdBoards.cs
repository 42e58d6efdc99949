/*
 * Sets up an advert board for the current track: a video player found on the track's advert object
 * and a screen-sized texture shown through a shared material. Init locates the player, decides by
 * quality level whether video may play later, disables it, and fills the texture white after the
 * frame ends. DoCaptutre requests a capture; the next Update marks it complete and starts a
 * coroutine that copies the rendered screen into the texture at end of frame, while ShowAdvert
 * re-enables and plays the video when allowed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Video;

public class InGameAdBoards :MonoBehaviour {

    private static InGameAdBoards s_instance = null;

    public enum CaptutreState {
        STATE_NONE = 0,
        STATE_CAPTURE,
        STATE_CAPTURE_COMPLETE,
    }

    /// <summary>
    /// NONE until DoCaptutre; HasCaptutredTexture reports true for both CAPTURE and COMPLETE, so it
    /// can be true a frame before the pixels are actually read.
    /// </summary>
    private CaptutreState myCaptureTextureState;

    private List<Camera> myCameraList;

    public Material myScreenMaterial = null;
    Texture2D myScreenTexture = null;

    VideoPlayer            myVideoPlayer;
    private bool           myShowVideoAdvert;

    void Awake() {
        s_instance = this;
    }

    void OnDestroy() {
        s_instance = null;
    }

    public static InGameAdBoards Instance() {
        return s_instance;
    }

    public void Init() {
        FindAndCreateAdvert();
    }

    private void FindAndCreateAdvert() { 
        GameObject lAdvertGameObject = TrackData.Instance().GetAdvertGameObject();
        if (lAdvertGameObject) { 

            VideoPlayer lVideoPlayer =  lAdvertGameObject.GetComponent<VideoPlayer>();
            if (lVideoPlayer) { 

                myVideoPlayer = lVideoPlayer;
                int lScreenWidth  =  Screen.width;
                int lScreenHeight =  Screen.height;

                // RGB24 without mipmaps and sized to the screen so a full-screen ReadPixels fits;
                // myScreenMaterial must already be assigned when Init runs.
                myScreenTexture = new Texture2D(lScreenWidth, lScreenHeight, TextureFormat.RGB24, false);
                myScreenMaterial.mainTexture = myScreenTexture;

                myShowVideoAdvert = true;

                // Only FULL and DECENT quality keep the video for ShowAdvert; every other
                // level stops it and shows the texture only.
                if (Loader.getDynamicQuality() == Loader.Quality.FULL || Loader.getDynamicQuality() == Loader.Quality.DECENT) { 
                    lVideoPlayer.Pause();
                }else { 
                    lVideoPlayer.Stop();
                    myShowVideoAdvert = false;

                }
                // The player stays disabled in both branches; ShowAdvert enables it again only
                // when myShowVideoAdvert is true.
                lVideoPlayer.enabled = false;
                
                myCaptureTextureState = CaptutreState.STATE_NONE;


                StartCoroutine(SetAdvertDefaultTextureColor());
            }
        }
    }
    
    public IEnumerator SetAdvertDefaultTextureColor() {

        int lScreenWidth = myScreenTexture.width;
        int lScreenHeight = myScreenTexture.height;

        // Defers the white fill until the current frame has finished rendering.
        yield return new WaitForEndOfFrame();

        Color lColor = new Color(1, 1, 1, 1);
        for (int y = 0; y < lScreenHeight; y++) {
            for (int x = 0; x < lScreenWidth; ++x) {
                myScreenTexture.SetPixel(x, y, lColor);
            }
        }

        myScreenTexture.Apply();

    }

    public IEnumerator GrabScreenPixels() {
        yield return new WaitForEndOfFrame();

        //Ensures that the screen has been created at the exact time it is read.
        myScreenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        myScreenTexture.Apply();

        myScreenMaterial.mainTexture = myScreenTexture;
    }

public void ShowAdvert() {

        if (myShowVideoAdvert && myVideoPlayer) {
            myVideoPlayer.enabled = true;
            myVideoPlayer.Play();
        }
}

    public void Reset() {
        myCaptureTextureState = CaptutreState.STATE_NONE;
    }

    void Update() {

        // The state changes before the coroutine starts, so one request produces exactly one grab
        // even though Update runs every frame.
        if (myCaptureTextureState==CaptutreState.STATE_CAPTURE) {

            int lScreenWidth   = Screen.width;
            int lScreenHeight  = Screen.height;

            if (!myScreenTexture) {
                myScreenTexture = new Texture2D(lScreenWidth, lScreenHeight, TextureFormat.RGB24, false);
            }

            myCaptureTextureState = CaptutreState.STATE_CAPTURE_COMPLETE;
            StartCoroutine(GrabScreenPixels());
        }

    }

    public bool HasCaptutredTexture() {
        if (myCaptureTextureState == CaptutreState.STATE_NONE) {
            return false;
        }
        return true;
    }

    public void DoCaptutre() {
        myCameraList = new List<Camera>(Camera.allCameras);
        myCaptureTextureState = CaptutreState.STATE_CAPTURE;
    }
}
