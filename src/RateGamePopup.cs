/*
 * A popup where OK closes the overlay and calls the save data's rate-game action, and Cancel only
 * closes it.
 */
using UnityEngine;

public class RateGamePopup : MonoBehaviour
{
    public void OnOKClicked()
    {
        UIFEManager.Instance().CloseOverlayScreen();
        SaveData.Instance().OnClickRateGame();
    }

    public void OnCancelClicked()
    {
        UIFEManager.Instance().CloseOverlayScreen();
    }
}
