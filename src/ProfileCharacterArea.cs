/*
 * Shows the character area when enabled. When disabled, it sends OnMessageClose with 0.1 to the
 * area and all its children instead of hiding it directly.
 */
using UnityEngine;

public class ProfileCharacterArea : MonoBehaviour {

    public GameObject myCharacterArea;

    void OnEnable()
    {
        myCharacterArea.SetActive(true);
    }
    void OnDisable()
    {
        myCharacterArea.BroadcastMessage("OnMessageClose", 0.1f, SendMessageOptions.DontRequireReceiver);
    }
}
