using UnityEngine;

// ****** legacy system in place to support our object updating. Not the best way but currently works without using update ***********
//

[ExecuteInEditMode]
public class Billboard : MonoBehaviour {
    private Camera vCamera;

    void Start() {
        // assign camera
        vCamera = Camera.main;
    }

    /// <summary>
    /// Called each frame by BillboardManager instead of its own Update.
    /// </summary>
    public void UpdateMe () {
        transform.LookAt(transform.position + vCamera.transform.rotation * Vector3.forward,
            vCamera.transform.rotation * Vector3.up);
        // Keeps only the yaw, so the sprite turns to face the camera but stays upright.
        transform.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);
	}
}
