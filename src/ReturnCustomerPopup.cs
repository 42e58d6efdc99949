/*
 * OK passes 20 to addSP on the save data, then closes the overlay.
 */
using UnityEngine;

public class ReturnCustomerPopup : MonoBehaviour
{
    public void onPressedOK()
    {
        SaveData.Instance().addSP(20);
        UIFEManager.Instance().CloseOverlayScreen();
    }
}
