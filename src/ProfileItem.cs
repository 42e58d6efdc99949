/*
 * Fills one list entry from an ItemsData.ItemData: image, localized name, up to two skill bonuses,
 * a usage bar for two training items, a pro-mode-only badge, and cash and SP prices. As a
 * CustomScrollRectComponent it also fades and scales with the scroll list. Init collects each
 * positive skill mod through SetSkill and then chooses a layout from the count. SetStatus, called
 * separately, switches between an owned or equipped label and prices coloured by affordability.
 */
using UnityEngine;
using UnityEngine.UI;
public class ProfileItem : CustomScrollRectComponent
{
    public Image myImage;
    public Text myNameText;
    public Text mySkill1NameText;
    public Image mySkill1Image;
    public Text mySkill2NameText;
    public GameObject mySkill1CircleObj;
    public GameObject mySkill2CircleObj;
    public Text mySkill1ModText;
    public Text mySkill2ModText;

    public Text myStatusText;
    public GameObject myCostsObject;
    public Text myMoneyText;
    public GameObject myMoneyIcon;
    public GameObject myMoneyPlusIcon;
    public Text mySPText;
    public GameObject mySPIcon;
    public GameObject mySPPlusIcon;

    public GameObject myUseBarObject;
    public Image myUseBarFill;

    /// <summary>
    /// Selects what SetStatus shows; the CANT_AFFORD values mark which price turns red.
    /// </summary>
    public enum Status {OWNED, EQUIPED, CANT_AFFORD_MONEY, CANT_AFFORD_SP, CANT_AFFORD_MONEY_AND_SP, CAN_AFFORD};

    public GameObject ProModeOnlyObject;
    /// <summary>
    /// Remembered so that OnEnable can check the badge again against the current game mode.
    /// </summary>
    private bool myIsProModeOnlyItem = false;
    
    private static Color red    = new Color  (1.0f, 0f,    0f,    1.0f);
    private static Color green  = new Color  (0f,   1.0f,  0f,    1.0f);
    private static Color white  = new Color  (1.0f,   1.0f,  1.0f, 1.0f);

    /// <summary>
    /// Counts every skill passed to SetSkill, while only the first two are stored; the count alone
    /// picks the layout.
    /// </summary>
    private int myNumSkills= 0;
    private int mySkill1Mod = 0;
    private int mySkill2Mod = 0;

    private ItemsData.Skill mySkill1 = ItemsData.Skill.NONE;
    private ItemsData.Skill mySkill2 = ItemsData.Skill.NONE;
    /// <summary>
    /// Skill slots and the count are not cleared here and add up across calls, so each entry is
    /// initialised once.
    /// </summary>
    public void Init(Sprite aSprite, ItemsData.ItemData itemData)
    {
        string itemName = LocalizedTextManager.Instance().GetString(itemData.myLocalizedName);
        
        myImage.sprite = aSprite;
        myNameText.text = itemName;
        mySkill1Image.gameObject.SetActive(false);
        SetProModeOnly(false);
        // The bar starts hidden; only the two training items below can show it.
        SetUseageBar(0.0f);
        if (itemData.myID == ItemsData.ItemID.TRAINING_SPONSORSHIP)
        {
            if (SaveData.Instance().hasEventCoinDoubler())
            {
                int left = SaveData.Instance().getEventCoinDoublerNumberLeft();
                // Each remaining doubler use fills a tenth of the bar, e.g. 4 left gives 0.4;
                // Image clamps fillAmount, so 10 or more fills it.
                SetUseageBar(0.1f * left);
            }
        }
        else if(itemData.myID == ItemsData.ItemID.TRAINING_FLOW)
        {
            // Only in pro mode: a flow counter of 1 shows half a bar, and 2 or more shows a full
            // one.
            if(SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO && SaveData.Instance().getFlowCounter() > 0)
            {
                if(SaveData.Instance().getFlowCounter() == 1)
                    SetUseageBar(0.5f);
                else
                    SetUseageBar(1.0f);
            }
        }

        // Skills are offered in this fixed order. With two or more, SortSkills later puts the
        // larger mod first, and ties keep this order.
        if (itemData.myFlightMod > 0)
        {
            SetSkill(ItemsData.Skill.FLIGHT, itemData.myFlightMod);
       
        }
        if (itemData.myFocusMod > 0)
        {
            SetSkill(ItemsData.Skill.FOCUS, itemData.myFocusMod);

        }
        if (itemData.myInRunMod > 0)
        {
            SetSkill(ItemsData.Skill.INRUN, itemData.myInRunMod);

        }
        if (itemData.myLandingMod > 0)
        {
            SetSkill(ItemsData.Skill.LANDING, itemData.myLandingMod);

        }
        if (itemData.myTakeOffMod > 0)
        {
            SetSkill(ItemsData.Skill.TAKEOFF, itemData.myTakeOffMod);

        }
        // Full flow counts as a skill with mod 1 and is shown as an icon rather than a number.
        if (itemData.myFullFlow)
        {
            SetSkill(ItemsData.Skill.FULL_FLOW, 1);
        }

        if (myNumSkills == 0)
        {
            mySkill1NameText.gameObject.SetActive(false);
            mySkill1CircleObj.gameObject.SetActive(false);

            mySkill2NameText.gameObject.SetActive(false);
            mySkill2CircleObj.gameObject.SetActive(false);
        }
        else if (myNumSkills == 5)
        {
            // Exactly five skills are shown as a single "all" label carrying only the first stored
            // mod, flight's if it has one.
            mySkill1NameText.gameObject.SetActive(true);
            mySkill1CircleObj.gameObject.SetActive(true);
            mySkill1NameText.text = ItemsData.Instance().GetSkillText((int)ItemsData.Skill.ALL);
            mySkill1ModText.text = "+" + mySkill1Mod.ToString();
            mySkill2NameText.gameObject.SetActive(false);
            mySkill2CircleObj.gameObject.SetActive(false);
        }
        else if (myNumSkills == 1)
        {
            // A lone full-flow skill shows its name and icon with no number and marks the item as
            // pro-mode only.
            if (mySkill1 == ItemsData.Skill.FULL_FLOW)
            {
                mySkill1NameText.gameObject.SetActive(true);
                mySkill1CircleObj.gameObject.SetActive(true);
                mySkill1NameText.text = ItemsData.Instance().GetSkillText((int)mySkill1);
                mySkill1ModText.gameObject.SetActive(false);
                mySkill1Image.gameObject.SetActive(true);
                mySkill2NameText.gameObject.SetActive(false);
                mySkill2CircleObj.gameObject.SetActive(false);
                SetProModeOnly(true);
            }
            else
            {
                mySkill1NameText.gameObject.SetActive(true);
                mySkill1CircleObj.gameObject.SetActive(true);
                mySkill1NameText.text = ItemsData.Instance().GetSkillText((int)mySkill1);
                mySkill1ModText.text = "+" + mySkill1Mod.ToString();
                mySkill2NameText.gameObject.SetActive(false);
                mySkill2CircleObj.gameObject.SetActive(false);
            }
        }
        else if(myNumSkills > 1)
        {
            // Counts other than 0, 1 and 5 show the two stored skills, larger mod first; skills
            // past the second are not displayed.
            SortSkills();
            mySkill1NameText.gameObject.SetActive(true);
            mySkill1CircleObj.gameObject.SetActive(true);
            mySkill1NameText.text = ItemsData.Instance().GetSkillText((int)mySkill1);
            mySkill1ModText.text = "+" + mySkill1Mod.ToString();
            mySkill2NameText.gameObject.SetActive(true);
            mySkill2CircleObj.gameObject.SetActive(true);
            mySkill2NameText.text = ItemsData.Instance().GetSkillText((int)mySkill2);
            mySkill2ModText.text = "+" + mySkill2Mod.ToString();
        }

        mySPText.text = itemData.GetSPPrice().ToString();
        UpdateCashPrice(itemData);
    }
    /// <summary>
    /// Applies the badge again on each enable, so a game-mode change made while the entry was
    /// hidden shows up.
    /// </summary>
    private void OnEnable()
    {
        if (myIsProModeOnlyItem)
        {
            SetProModeOnly(true);
        }
    }
    /// <summary>
    /// Refreshes both price texts from itemData without touching the layout or the colours.
    /// </summary>
    public void UpdateCashPrice(ItemsData.ItemData itemData)
    {
        myMoneyText.text = itemData.GetCashPrice().ToString();
        mySPText.text = itemData.GetSPPrice().ToString();
    }
    /// <summary>
    /// Owned and equipped replace the prices with a localized label. The other statuses show the
    /// prices, each red if the player can't afford it and white otherwise.
    /// </summary>
    public void SetStatus(Status aStatus)
    {
        switch (aStatus)
        {
            case Status.OWNED:
                myCostsObject.SetActive(false);
                myStatusText.gameObject.SetActive(true);
                myStatusText.text = LocalizedTextManager.Instance().GetString("TEXT_OWNED");
                break;
            case Status.EQUIPED:
                myCostsObject.SetActive(false);
                myStatusText.gameObject.SetActive(true);
                myStatusText.text = LocalizedTextManager.Instance().GetString("TEXT_EQUIPPED");
                break;
            case Status.CANT_AFFORD_MONEY:
                myStatusText.gameObject.SetActive(false);
                myCostsObject.SetActive(true);
                myMoneyText.color = red;
                mySPText.color = white;
                break;
            case Status.CANT_AFFORD_SP:
                myStatusText.gameObject.SetActive(false);
                myCostsObject.SetActive(true);
                myMoneyText.color = white;
                mySPText.color = red;
                break;
            case Status.CANT_AFFORD_MONEY_AND_SP:
                myStatusText.gameObject.SetActive(false);
                myCostsObject.SetActive(true);
                myMoneyText.color = red;
                mySPText.color = red;
                break;
            case Status.CAN_AFFORD:
                myStatusText.gameObject.SetActive(false);
                myCostsObject.SetActive(true);
                myMoneyText.color = white;
                mySPText.color = white;
                break;
        }

    }
    /// <summary>
    /// The badge shows only for pro-only items while the game is not in pro mode.
    /// </summary>
    public void SetProModeOnly(bool aState)
    {
        myIsProModeOnlyItem = aState;
        if (aState && SaveData.Instance().GetGamePlayMode() != Settings.SettingsGameMode.MODE_PRO)
        {
            ProModeOnlyObject.SetActive(true);
        }
        else
        {
            ProModeOnlyObject.SetActive(false);
            
        }
    }
    /// <summary>
    /// Zero or negative hides the bar, and a positive value sets the fill.
    /// </summary>
    public void SetUseageBar(float aValue)
    {
        if(aValue > 0.0f)
        {
            myUseBarObject.SetActive(true);
            myUseBarFill.fillAmount = aValue;
        }
        else
        {
            myUseBarObject.SetActive(false);
        }
    }
    /// <summary>
    /// Fills slot 1, then slot 2, and later calls only raise the count; e.g. flight, focus and
    /// landing store flight and focus and leave the count at 3.
    /// </summary>
    private void SetSkill(ItemsData.Skill aSkillIndex, int aMod)
    {
        myNumSkills++;
        if (mySkill1 == ItemsData.Skill.NONE)
        {
            mySkill1 = aSkillIndex;
            mySkill1Mod = aMod;
        }
        else if (mySkill2 == ItemsData.Skill.NONE)
        {
            mySkill2 = aSkillIndex;
            mySkill2Mod = aMod;
        }
    }
    /// <summary>
    /// Swaps the slots when the second mod is strictly larger, e.g. focus +2 and landing +5 become
    /// landing +5 and focus +2; equal mods keep their order.
    /// </summary>
    private void SortSkills()
    {
        if(mySkill2Mod > mySkill1Mod)
        {
            ItemsData.Skill t = mySkill1;
            int tmod = mySkill1Mod;

            mySkill1    = mySkill2;
            mySkill1Mod = mySkill2Mod;
            mySkill2    = t;
            mySkill2Mod = tmod;
        }
    }
}
