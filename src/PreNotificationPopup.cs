/*
 * Closes the popup with a click, then registers for local notifications.
 */
using UnityEngine;

public class PreNotificationPopup : MonoBehaviour
{
    public void OnOKClicked()
    {
        UIFEManager.Instance().CloseOverlayScreenWithClick();
        LocalNotifications.Instance().RegisterForNotifications();
    }
}
