using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One hill in the quick-play and cup level lists: name, picture, best place, lock and the unlock
/// badge. Cup items also carry their cup and the event index within that cup.
/// </summary>
public class ComponentLevel : CustomScrollRectComponent
{
    public Track myTrackReference;
    public Text myTrackName;
    public Image myTrackImage;
    public Text myPlaceText;
    public GameObject myLockObject;
    public GameObject myUnlockLevelBuyObject;

    SkiCup.SkiCupType myCupType = SkiCup.SkiCupType.SKI_CUP_INVALID;
    int myEventIndex;
    bool myIsLocked;

    public void SetTrackReference(Track aTrack)
    {
        myTrackReference = aTrack;
        myTrackName.text = aTrack.trackNameDisplay;
        myTrackImage.sprite = aTrack.trackUIImage;
    }

    public void SetCupType(SkiCup.SkiCupType aCupType)
    {
        myCupType = aCupType;
    }

    public SkiCup.SkiCupType GetCupType()
    {
        return myCupType;
    }

    public void SetEventIndex(int aEventIndex)
    {
        myEventIndex = aEventIndex;
    }

    public int GetEventIndex()
    {
        return myEventIndex;
    }

    /// <summary>
    /// A locked item shows its lock and is faded out in the list.
    /// </summary>
    public void SetLocked(bool aLocked)
    {
        myIsLocked = aLocked;
        myLockObject.SetActive(aLocked);
        SetAlphaOut(aLocked);
    }

    public bool isLocked()
    {
        return myIsLocked;
    }

    /// <summary>
    /// 0 means no result yet and hides the place.
    /// </summary>
    public void SetPlace(int aPlace)
    {
        if (aPlace == 0)
        {
            myPlaceText.gameObject.SetActive(false);
            return;
        }

        myPlaceText.gameObject.SetActive(true);
        myPlaceText.text = CupData.Instance().getPlaceString(aPlace);
    }

    public void SetUnlockLevelBuyObject(bool aShow)
    {
        myUnlockLevelBuyObject.SetActive(aShow);
    }
}
