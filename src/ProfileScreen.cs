/*
 * Runs a profile screen where the player browses a training list and five costume categories, buys
 * or equips items, and previews how the highlighted item would change five skill markers and an
 * overall progress bar. Init fills six scroll lists from one prefab. The tab handlers show one
 * list and set the active category, and OnEnable reopens the last costume tab or training. Each
 * frame, Update refreshes item statuses, pins the markers to bones of the front-end character,
 * recomputes the preview and button state, and applies a newly highlighted costume item to the
 * jumper model. onSelectButtonPressed checks both currencies, spends, saves and logs analytics.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Collections.Generic;

public class ProfileScreen : MonoBehaviour {
  /// <summary>
  /// Instantiated once per list entry into the containers below. It must carry a ProfileItem
  /// component, because AddToList fetches it and calls Init on it without a null check.
  /// </summary>
  public GameObject myItemPrefab;

  /// <summary>
  /// Background and icon pairs for the six tab buttons. DeSelectButtons paints every pair with the
  /// deselected colors, and then the pressed tab's handler repaints its own pair with the selected
  /// colors.
  /// </summary>
  public Image myTrainingBGColor;
  public Image myTrainingIconColor;
  public Image myHelmetBGColor;
  public Image myHelmetIconColor;
  public Image mySuitsBGColor;
  public Image mySuitsIconColor;
  public Image myBootsBGColor;
  public Image myBootsIconColor;
  public Image myGlovesBGColor;
  public Image myGlovesIconColor;
  public Image mySkisBGColor;
  public Image mySkisIconColor;

  public Color myBBgColorSelected;
  public Color myIconColorSelected;
  public Color myBBgColorDeSelected;
  public Color myIconColorDeSelected;

  /// <summary>
  /// Items are instantiated under the container objects. The CustomScrollRect2 lists are the
  /// objects that get shown or hidden and asked for the selected index.
  /// </summary>
  public CustomScrollRect2 myBootsItemList;
  public GameObject myBootsContainer;
  public CustomScrollRect2 myGlovesItemList;
  public GameObject myGlovesContainer;
  public CustomScrollRect2 mySuitsItemList;
  public GameObject mySuitsContainer;
  public CustomScrollRect2 myHelmetsItemList;
  public GameObject myHelmetsContainer;
  public CustomScrollRect2 mySkisItemList;
  public GameObject mySKisContainer;
  public CustomScrollRect2 myTrainingItemList;
  public GameObject myTrainingContainer;

  public Button mySelectButton;
  public Text mySelectButtonText;
  public Image myProgressBar;
  public Text myProgressText;

  public ComponentProfileStatMarker myFocusMarker;
  public ComponentProfileStatMarker myTakeOffMarker;
  public ComponentProfileStatMarker myInRunMarker;
  public ComponentProfileStatMarker myLandingMarker;
  public ComponentProfileStatMarker myFlightMarker;

  /// <summary>
  /// Guards Init so the lists are built only once, whichever of OnEnable or Start runs first. Unity
  /// calls Awake, then OnEnable, then Start, so OnEnable normally does the work and Start finds the
  /// flag already set.
  /// </summary>
  private bool myInit = false;
  /// <summary>
  /// Progress in units of 0 to 400, which is the skill total minus the five base points.
  /// DisplayProgressPercent divides it by 4 to show a percentage.
  /// </summary>
  private int myProgressPercent;
  /// <summary>
  /// Set only when the previewed item would raise progress above the base value. It turns the
  /// progress text green.
  /// </summary>
  private bool myProgressWillIncreaseFlag = false;

  // Track the item list last chose
  private static ItemsData.Type myLastActiveList = ItemsData.Type.TRAINING;

  /// <summary>
  /// Both arrays are indexed by (int)ItemsData.Type and have one slot per list. Update compares the
  /// two arrays to spot the frame on which the highlighted item changes. They are static, but Init
  /// zeroes them.
  /// </summary>
  private static int[] myItemListSelectedIndex = new int[6];
  private static int[] myItemListLastSelectedIndex = new int[6];

  /// <summary>
  /// Filled by AddItems in the order TRAINING, HELMETS, SUITS, BOOTS, GLOVES, SKIS. Update,
  /// SetItemsStatus and onSelectButtonPressed index it with (int)myActiveList, so this order must
  /// match the enum's numbering.
  /// </summary>
  private List<CustomScrollRect2> myItemsList = new List<CustomScrollRect2>();

  /// <summary>
  /// Set by a tab handler, which OnEnable calls before the first Update reads it.
  /// </summary>
  private ItemsData.Type myActiveList;
  /// <summary>
  /// Number of entries built per costume category. SetItemsStatus uses it as the loop bound for
  /// non-training lists.
  /// </summary>
  private int myNumberOfSupportedCostumeItems = 10;

  private static UIFEManager.Screen myBackScreen = UIFEManager.Screen.MAIN_MENU;

  /// <summary>
  /// Static, so the watch-ads overlay opens at most once per run of the app, and only when the
  /// screen is enabled with zero SP.
  /// </summary>
  private static bool myHasShownWtachAdsPopup = false;

  public static void SetBackScreen(UIFEManager.Screen aScreen) {
		myBackScreen = aScreen;
	}

  void Start () {
    if (!myInit)
      Init();
  }

  void Awake() {
    myInit = false;
  }

  /// <summary>
  /// Builds every list, then hides all six so that only the tab chosen afterwards becomes visible.
  /// The profile info overlay opens once ever, and its flag is saved at once so it stays set even
  /// if the app closes.
  /// </summary>
  void Init() {
    AddItems();

    myBootsItemList.gameObject.SetActive(false);
    myGlovesItemList.gameObject.SetActive(false);
    mySuitsItemList.gameObject.SetActive(false);
    myHelmetsItemList.gameObject.SetActive(false);
    mySkisItemList.gameObject.SetActive (false);
    myTrainingItemList.gameObject.SetActive(false);

    if (!SaveData.Instance().hasShownProfilePopup()) {
      UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_PROFILE_INFO);
      SaveData.Instance().SetHasShowProfilePopup();
      SaveData.Instance().Save();
    }

    // Resetting both arrays to 0 means that if a list already rests on entry 0, the first Update
    // sees no change and applies nothing to the model.
    for (int i = 0; i < 6; ++i) {
      myItemListSelectedIndex[i] = 0;
      myItemListLastSelectedIndex[i] = 0;
    }

    myInit = true;
  }

  /// <summary>
  /// Creates 8 training entries, then 10 entries for each costume category. The costume categories
  /// are built together, one index at a time, across all five containers.
  /// </summary>
  private void AddItems() {
    // Add training items to the training menu
    for (int trainingNumber = 0; trainingNumber < 8; ++trainingNumber) {
      GameObject item;
      Sprite sprite;

      item = GameObject.Instantiate(myItemPrefab, myTrainingContainer.transform);
      sprite = ItemsData.Instance().GetTrainingImage(trainingNumber);

      AddToList(item, sprite, ItemsData.Type.TRAINING, trainingNumber);
    }

    for (int itemNumber = 0; itemNumber < myNumberOfSupportedCostumeItems; ++itemNumber)
    {
      GameObject item;
      Sprite sprite;

      // Add helmets to helmet menu
      item = GameObject.Instantiate(myItemPrefab, myHelmetsContainer.transform);
      sprite = ItemsData.Instance().getHelmetImage(itemNumber);
      AddToList(item, sprite, ItemsData.Type.HELMETS, itemNumber);

      // Add suits to suits menu
      item = GameObject.Instantiate(myItemPrefab, mySuitsContainer.transform);
      sprite = ItemsData.Instance().GetSuitImage(itemNumber);
      AddToList(item, sprite, ItemsData.Type.SUITS, itemNumber);

      // Add boot to boot menu
      item = GameObject.Instantiate(myItemPrefab, myBootsContainer.transform);
      sprite = ItemsData.Instance().GetBootImage(itemNumber);
      AddToList(item, sprite, ItemsData.Type.BOOTS, itemNumber);

      // Add gloves to gloves menu
      item = GameObject.Instantiate(myItemPrefab, myGlovesContainer.transform);
      sprite = ItemsData.Instance().GetGlovesImage(itemNumber);
      AddToList(item, sprite, ItemsData.Type.GLOVES, itemNumber);

      // Add skis to skis menu
      item = GameObject.Instantiate(myItemPrefab, mySKisContainer.transform);
      sprite = ItemsData.Instance().getSkisImage(itemNumber);
      AddToList(item, sprite, ItemsData.Type.SKIS, itemNumber);
    }

    // Registers the lists in enum order after the entries exist. Code that indexes myItemsList
    // must not run before this.
    myItemsList.Add(myTrainingItemList);
    myItemsList.Add(myHelmetsItemList);
    myItemsList.Add(mySuitsItemList);
    myItemsList.Add(myBootsItemList);
    myItemsList.Add(myGlovesItemList);
    myItemsList.Add(mySkisItemList);
  }

  /// <summary>
  /// Looks up the catalogue data for the category and index, and hands the sprite and data to the
  /// entry's ProfileItem.
  /// </summary>
  private void AddToList(GameObject aObject, Sprite aSprite, ItemsData.Type aType, int aIndex) {
    // Local vars
    ItemsData.ItemData item = ItemsData.Instance().GetItem(aType, aIndex);
    ProfileItem profileItem = aObject.GetComponent<ProfileItem>();

    // Init
    profileItem.Init(aSprite, item);
  }

  /// <summary>
  /// Puts the saved costume back on the model, undoing any preview that Update applied with
  /// SkiJumperData.SetItem.
  /// </summary>
  void OnDisable() {
    SaveData.Instance().dressInCurrentCostume();
  }

  void OnEnable() {
    if (!myInit)
      Init();

    // Resets the model to the saved costume before a tab is reopened, so a preview from the last
    // visit does not remain.
    SaveData.Instance().dressInCurrentCostume();

    // Reopens the last costume tab. onSelectTrainingPressed never writes myLastActiveList, so
    // training is reopened only while no costume tab has been chosen since the app started.
    switch(myLastActiveList) {
			case ItemsData.Type.BOOTS:
				onSelectBootsPressed();
				break;
			case ItemsData.Type.GLOVES:
				onSelectGlovesPressed();
				break;
			case ItemsData.Type.SUITS:
				onSelectSuitPressed();
				break;
			case ItemsData.Type.TRAINING:
				onSelectTrainingPressed();
				break;
			case ItemsData.Type.HELMETS:
				onSelectHelmetsPressed();
				break;
      case ItemsData.Type.SKIS:
        onSelectSkisPressed();
        break;
		}

    // The character must be active, because UpdateMarker reads its bone positions every frame.
    FECharacter.GetFeCharacter().gameObject.SetActive(true);

    // Checked after the tab setup, so the overlay opens on top of a fully set-up screen.
    if ( !myHasShownWtachAdsPopup && (SaveData.Instance().getSP() == 0) ) {
      myHasShownWtachAdsPopup = true;

      UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_WATCH_ADS);
      return;
    }
  }

  void Update () {
    SetItemsStatus();
    UpdateMarkers();

    // Casts the active category to its slot in myItemsList and the index arrays, for example SUITS
    // gives slot 2.
    int listIndex = (int) myActiveList;
    int itemIndex = myItemsList[listIndex].GetItemSelectedIndex();

    // Recomputes the marker values and the progress bar for the highlighted entry every frame,
    // even when nothing has changed.
    SetMarkerStats(ItemsData.Instance().GetItem(myActiveList, itemIndex), itemIndex);

    // Reset the button text
    if (myActiveList == ItemsData.Type.TRAINING) {
      // Training entries are always bought, never equipped, so the label is always the buy text.
      // Only the button's interactable state varies by entry.
      mySelectButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_BUY");

      // Available only for the first item
      if (itemIndex == 0)
      {
        // Available only once, to give the player a full flow boost
        // In other modes should not be possible to buy
        if(SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO) {
          // In pro mode, entry 0 can be bought only while flow is below 2.0. In every other game
          // mode it cannot be bought at all.
          if (SaveData.Instance().getFlow() >= 2.0f) {
            mySelectButton.interactable = false;
          } else {
            mySelectButton.interactable = true;
          }
        } else {
          mySelectButton.interactable = false;
        }
      } else if (itemIndex == 7)
      {
        // Entry 7 is the one onSelectButtonPressed logs as the sponsorship purchase. Once the coin
        // doubler is owned, the button is disabled.
        if (SaveData.Instance().hasCoinDoubler())
        {
          mySelectButton.interactable = false;
        }
        else
        {
          mySelectButton.interactable = true;
        }
      } else {
        mySelectButton.interactable = true;
      }
    } else {
      // Costume entries can always be pressed. The label shows equip if the item is owned and buy
      // if it is not. Pressing equip on the item already worn simply equips it again.
      mySelectButton.interactable = true;
      if (SkiCareer.hasItem(myActiveList, itemIndex)) {
        mySelectButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_EQUIP");
      } else {
        mySelectButtonText.text = LocalizedTextManager.Instance().GetString("TEXT_BUY");
      }
    }

    // Moves the current value into the last-selected array, then stores the new one. For example,
    // if the previous selection was 3 and the list now reports 5, the values become 3 and 5 and
    // the item is applied. On the next frame both are 5, so nothing is applied.
    myItemListLastSelectedIndex[listIndex] = myItemListSelectedIndex[listIndex];
    myItemListSelectedIndex[listIndex] = itemIndex;

    if (myItemListLastSelectedIndex[listIndex] != myItemListSelectedIndex[listIndex])
    {
      // Resets to the saved costume first, then overrides the single slot for the highlighted
      // item. This way only one category is ever previewed at a time.
      SaveData.Instance().dressInCurrentCostume();

      switch(myActiveList) {
        case ItemsData.Type.BOOTS:
          SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.BOOTS, myItemListSelectedIndex[listIndex]);
          break;
        case ItemsData.Type.SUITS:
          SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.SUIT, myItemListSelectedIndex[listIndex]);
          break;
        case ItemsData.Type.GLOVES:
          SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.GLOVES, myItemListSelectedIndex[listIndex]);
          break;
        case ItemsData.Type.HELMETS:
          SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.HELMET, myItemListSelectedIndex[listIndex]);
          break;
        case ItemsData.Type.SKIS:
          SkiJumperData.Instance().SetItem(SkiJumperData.ItemMaterial.SKIS, myItemListSelectedIndex[listIndex]);
          break;
        case ItemsData.Type.TRAINING:
          // Nothing more to do here, we just wanted to be as exhaustive as possible
          break;
        default:
          break;
      }

    }
  }

  /// <summary>
  /// Refreshes the status badge on every visible entry of the active list. The loop is bounded by
  /// both the expected count (8 or 10) and the list's real child count, so a short list is not
  /// over-indexed.
  /// </summary>
  private void SetItemsStatus() {
    // Don't allow more than the supported number of costume items
		int numItems = (myActiveList == ItemsData.Type.TRAINING) ? 8 : myNumberOfSupportedCostumeItems;
    for (int itemIndex = 0; itemIndex < numItems; ++itemIndex)
    {
      if ((int) myActiveList < myItemsList.Count) {
        int itemCount = myItemsList[(int) myActiveList].GetNumChildObjects();
        if (itemIndex < itemCount) {
          ProfileItem item = myItemsList[(int) myActiveList].GetItemIndex(itemIndex).GetComponent<ProfileItem>();
          ProfileItem.Status status = ProfileItem.Status.CANT_AFFORD_MONEY_AND_SP;

          if (item)
          {
            status = CalcItemStatus(myActiveList, itemIndex);
            item.SetStatus(status);
          }
        }
      }
    }
  }

	/// <summary>
	/// Ownership wins over price: an owned item is EQUIPED or OWNED whatever the balances are.
	/// Otherwise the result names whichever currency falls short. For example, with cash 500 and SP
	/// 2 against prices of 300 and 3, the result is CANT_AFFORD_SP.
	/// </summary>
	private ProfileItem.Status CalcItemStatus(ItemsData.Type aItemType, int aIndex)
  {
    int cash = SaveData.Instance().getCash();
    int sp = SaveData.Instance().getSP();
    ItemsData.ItemData item = ItemsData.Instance().GetItem(aItemType, aIndex);
		bool hasSpecificCostumeItem = SkiCareer.hasItem(aItemType, aIndex);

		if (hasSpecificCostumeItem) {
			if ( SkiCareer.isItemEquiped(aItemType, aIndex) ) {
        return ProfileItem.Status.EQUIPED;
			}
      return ProfileItem.Status.OWNED;
    } else if (cash >= item.GetCashPrice() && sp >= item.GetSPPrice()) {
      return ProfileItem.Status.CAN_AFFORD;
    } else if (cash >= item.GetCashPrice() && (sp < item.GetSPPrice())) {
      return ProfileItem.Status.CANT_AFFORD_SP;
    } else if (sp >= item.GetSPPrice() && (cash < item.GetCashPrice())) {
      return ProfileItem.Status.CANT_AFFORD_MONEY;
    } else {
        return ProfileItem.Status.CANT_AFFORD_MONEY_AND_SP;
    }
  }

  /// <summary>
  /// Starts from the base progress and then lets the preview raise it. Training adds the entry's
  /// five mods directly, while costume items are measured by temporarily equipping them in
  /// SetMarkerStat.
  /// </summary>
  private void SetMarkerStats(ItemsData.ItemData data, int aSelectedIndex)
  {
    CalcBaseProgressPercent();

    bool trainingActive = myActiveList == ItemsData.Type.TRAINING;
    int index = SaveData.Instance().getItemIndexForType(myActiveList);

    // We might be in the training menu where base stat will be 0
    ItemsData.ItemData equipedItem = ItemsData.Instance().GetItem(myActiveList, index);

    if (trainingActive)
    {
      // For training, each marker shows no separate mod. The total is passed the current skill
      // together with the entry's mod, and the text color follows the mod's sign or size.
      myLandingMarker.SetStatMod(0, false);
      myLandingMarker.SetStatTotal(SkiCareer.getSkill(ItemsData.Skill.LANDING), data.myLandingMod);
      myLandingMarker.SetStatTextColorForValue(data.myLandingMod);

      myInRunMarker.SetStatMod(0, false);
      myInRunMarker.SetStatTotal(SkiCareer.getSkill(ItemsData.Skill.INRUN), data.myInRunMod);
      myInRunMarker.SetStatTextColorForValue(data.myInRunMod);

      myFocusMarker.SetStatMod(0, false);
      myFocusMarker.SetStatTotal(SkiCareer.getSkill(ItemsData.Skill.FOCUS), data.myFocusMod);
      myFocusMarker.SetStatTextColorForValue(data.myFocusMod);

      myTakeOffMarker.SetStatMod(0, false);
      myTakeOffMarker.SetStatTotal(SkiCareer.getSkill(ItemsData.Skill.TAKEOFF), data.myTakeOffMod);
      myTakeOffMarker.SetStatTextColorForValue(data.myTakeOffMod);

      myFlightMarker.SetStatMod(0, false);
      myFlightMarker.SetStatTotal(SkiCareer.getSkill(ItemsData.Skill.FLIGHT), data.myFlightMod);
      myFlightMarker.SetStatTextColorForValue(data.myFlightMod);

      // Sums all five training mods into one increase. For example, mods of 1, 0, 2, 0 and 1 add 4
      // to the clamped base.
      CalcUpdatedProgressPercent(data.myLandingMod + data.myInRunMod + data.myFocusMod + data.myTakeOffMod + data.myFlightMod);
    }
    else
    {
      SetMarkerStat(myLandingMarker, ItemsData.Skill.LANDING, aSelectedIndex);
      SetMarkerStat(myFlightMarker, ItemsData.Skill.FLIGHT, aSelectedIndex);
      SetMarkerStat(myInRunMarker, ItemsData.Skill.INRUN, aSelectedIndex);
      SetMarkerStat(myFocusMarker, ItemsData.Skill.FOCUS, aSelectedIndex);
      SetMarkerStat(myTakeOffMarker, ItemsData.Skill.TAKEOFF, aSelectedIndex);
    }

    DisplayProgressPercent();
  }

  /// <summary>
  /// Example: a skill total of 85 gives 80 units, which displays as 20%. The value is clamped to 0
  /// to 400, so totals below 5 show 0.
  /// </summary>
  private void CalcBaseProgressPercent()
  {
    int baseSkillCount = 5;
    int baseCalc = SkiCareer.getSkillsTotal() - baseSkillCount;     // Subtract the base anount to normalize the bar
    int MAX_TOTAL_PERCENT = 100 * 4;        // The total of all the stat boosts in the game.  Changes based on game balancing - so there is no "Safe" way to calc max

    myProgressPercent = Mathf.Clamp(baseCalc, 0, MAX_TOTAL_PERCENT);
    myProgressWillIncreaseFlag = false;
  }

  /// <summary>
  /// Uses the same formula as the base, plus the extra amount. The result replaces
  /// myProgressPercent only if it is higher, so a preview that would lower progress still shows the
  /// base value in white.
  /// </summary>
  private void CalcUpdatedProgressPercent(int aAddExtra)
  {
    int MAX_TOTAL_PERCENT = 100 * 4;        // The total of all the stat boosts in the game.  Changes based on game balancing - so there is no "Safe" way to calc max
    int baseSkillCount = 5;
    int baseCalc = SkiCareer.getSkillsTotal() - baseSkillCount + aAddExtra;     // Subtract the base anount to normalize the bar
    int updatedPercent = Mathf.Clamp(baseCalc, 0, MAX_TOTAL_PERCENT);

    if (updatedPercent > myProgressPercent) {
      myProgressWillIncreaseFlag = true;
      myProgressPercent = updatedPercent;
    }
  }

  /// <summary>
  /// 0.0025 is 1/400, so 400 units fills the bar. The text uses integer division: 230 units shows
  /// 57%.
  /// </summary>
  private void DisplayProgressPercent()
  {
    myProgressBar.fillAmount = myProgressPercent * 0.0025f;
    if (myProgressWillIncreaseFlag) {
      myProgressText.color = new Color(0.0f, 1.0f, 0.0f, 1.0f);
    } else {
      myProgressText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    if (myProgressPercent > 0) {
      myProgressText.text = ((myProgressPercent/4) + "%");
    } else {
      myProgressText.text = "0%";
    }
  }

  /// <summary>
  /// Reads the skill mod before and after equipping the highlighted item. It calls
  /// CalcUpdatedProgressPercent while that item is still equipped, then re-equips the previous
  /// item. The restore has to come after both reads, and the whole cycle runs once for each of the
  /// five skills every frame.
  /// </summary>
  private void SetMarkerStat(ComponentProfileStatMarker aMarker, ItemsData.Skill aSkill, int aSelectedIndex)
  {
    int prevSkillLvl = SaveData.Instance().getSkillMod(aSkill);

    // preserve
    int equipedIndex = SkiCareer.getEquipedIndex(myActiveList);

    SkiCareer.EquipItem(myActiveList, aSelectedIndex);

    int currentSkillLvl = SaveData.Instance().getSkillMod(aSkill);
    CalcUpdatedProgressPercent(0);

    //reset
    SkiCareer.EquipItem(myActiveList, equipedIndex);

    int diff = currentSkillLvl - prevSkillLvl;
    aMarker.SetStatTextColorForValue(diff);

    aMarker.SetStatTotal(SkiCareer.getSkill(aSkill), 0);

    // Note what the mod shows in each case. A gain or no change shows the new mod level, not the
    // difference: for example, previous 2 and new 5 gives SetStatMod(5, true). Only a drop shows
    // the negative difference.
    if (currentSkillLvl > prevSkillLvl) {
      aMarker.SetStatMod(currentSkillLvl, true);
    } else if (currentSkillLvl == prevSkillLvl) {
      aMarker.SetStatMod(currentSkillLvl, false);
    } else {
      // Cannot happen for costume items - will occur for training items
      aMarker.SetStatMod(currentSkillLvl - prevSkillLvl, false);
    }
  }

  /// <summary>
  /// Offsets are in world units and are added to the bone positions. TakeOff and InRun share the
  /// right hand, and TakeOff's offset moves it down and to the side so the two don't overlap.
  /// </summary>
  private void UpdateMarkers()
  {
    UpdateMarker(myFocusMarker, JumperBones.BodyBones.HEAD, new Vector3(0.0f, 0.2f, 0.0f));
    UpdateMarker(myLandingMarker, JumperBones.BodyBones.LEFT_FOOT, new Vector3(0.0f, 0.0f, 0.0f));
    UpdateMarker(myTakeOffMarker, JumperBones.BodyBones.RIGHT_HAND, new Vector3(0.2f, -0.8f, 0.0f));
    UpdateMarker(myInRunMarker, JumperBones.BodyBones.RIGHT_HAND, new Vector3(0.0f, 0.0f, 0.0f));
    UpdateMarker(myFlightMarker, JumperBones.BodyBones.LEFT_ARM, new Vector3(0.0f, 0.0f, 0.0f));
  }

  /// <summary>
  /// Collapses both anchors onto the bone's viewport point, which ranges from 0 to 1 across the
  /// camera view. This pins the marker to that fraction of its parent rect. It uses Camera.main
  /// every frame.
  /// </summary>
  private void UpdateMarker(ComponentProfileStatMarker aMarker, JumperBones.BodyBones aJumperBone, Vector3 aOffset)
  {
    RectTransform rt = aMarker.GetComponent<RectTransform>();

    Vector3 boneLocation = FECharacter.GetFeCharacter().GetComponent<JumperBones>().getBonePosition(aJumperBone);
    boneLocation += aOffset;

    Vector3 viewLocation = Camera.main.WorldToViewportPoint(boneLocation);
    Vector2 newMin = new Vector2(viewLocation.x, viewLocation.y);
    Vector2 newMax = new Vector2(viewLocation.x, viewLocation.y);

    rt.anchorMin = newMin;
    rt.anchorMax = newMax;
  }

  /// <summary>
  /// Training has three purchase paths: entry 0, entry 7, and any other entry, which raises skills
  /// and can be bought repeatedly. A costume item is either equipped, if owned, or bought and
  /// equipped. Every purchase passes canAfford before Spend.
  /// </summary>
  public void onSelectButtonPressed() {
    int listIndex = (int) myActiveList;
    int itemIndex = myItemsList[(int) listIndex].GetItemSelectedIndex();

    ItemsData.ItemData item = ItemsData.Instance().GetItem(myActiveList, itemIndex);

    bool cantAfford = false;

    if (myActiveList == ItemsData.Type.TRAINING) {
      // Full flow training option
      if (itemIndex == 0) {

        // Full flow purchase: spends both costs, grants full flow, fills the entry's usage bar,
        // and saves both stores.
        int spCost = item.GetSPPrice();
        int cashCost = item.GetCashPrice();

        // Buy the Full FLow!
        if ( canAfford(cashCost, spCost) ) {


          // Play saving sound here
          AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);


          Spend(cashCost, item.GetSPPrice());
          SaveData.Instance().giveFullFlow();
          myItemsList[listIndex].GetItemSelected().
            GetComponent<ProfileItem>().SetUseageBar(1);

          SkiCareer.Save();
          SaveData.Instance().Save();

          string playerName = SaveData.Instance().getProfileUsername();
          string eventName = "Purchased Training Full Flow (Pro Mode Only)";

          Dictionary<string, object> analyticsData = new Dictionary<string, object>();
          analyticsData.Add("User", playerName);
          Analytics.CustomEvent(eventName, analyticsData);
          LogSpend(cashCost, spCost, "Training", 0, "Full Flow");
        } else {
          cantAfford = true;
        }
      } else if (itemIndex == 7) {
        int spCost = item.GetSPPrice();
        int cashCost = item.GetCashPrice();

        // Buy the Sponser!
        if (canAfford(cashCost, spCost)) {


          // Play saving sound here
          AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);


          myItemsList[listIndex].GetItemSelected().
            GetComponent<ProfileItem>().SetUseageBar(1);
          // The usage bar is filled before spending here, which is the reverse of the full flow
          // path. Neither step reads the other's result.
          Spend(cashCost, item.GetSPPrice());
          SaveData.Instance().SethasEventCoinDoubler();

          SkiCareer.Save();
          SaveData.Instance().Save();

          string playerName = SaveData.Instance().getProfileUsername();
          string eventName = "Purchased Training Sponsorship";

          Dictionary<string, object> analyticsData = new Dictionary<string, object>();
          analyticsData.Add("User", playerName);
          Analytics.CustomEvent(eventName, analyticsData);

          LogSpend(cashCost, spCost, "Training", 0, "Sponsorship");
        } else {
          cantAfford = true;
        }
      } else {
        // Buy normal training
        int cashCost = item.GetCashPrice();
        if ( canAfford(cashCost, item.GetSPPrice()) ) {

          // Play saving sound here
          AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);


          Spend(cashCost, item.GetSPPrice());
          // Raises the training count and applies the entry's mods to the skills. Only after these
          // changes are saved does the entry's displayed price get refreshed from the item.
          SkiCareer.increaseTrainingCount(itemIndex);
          SkiCareer.increaseSkills(item);

          SkiCareer.Save();
          SaveData.Instance().Save();




          myItemsList[listIndex].GetItemSelected().
            GetComponent<ProfileItem>().UpdateCashPrice(item);

          // The count is read after the increase, so analytics and LogSpend report the new level.
          int trainingCount = item.GetTrainingCount();
          string trainingName = item.GetTrainingName();
          string playerName = SaveData.Instance().getProfileUsername();
          string eventName = "Purchased Training " + trainingName;

          Dictionary<string, object> analyticsData = new Dictionary<string, object>();
          analyticsData.Add("User", playerName);
          analyticsData.Add("Training Level", playerName);
          analyticsData.Add("Level", trainingCount);
          Analytics.CustomEvent(eventName, analyticsData);


          LogSpend(cashCost, item.GetSPPrice(), "Training", trainingCount, trainingName);
        } else {
          // Show warning if not enough either currency
          cantAfford = true;
        }
      }

      // Only the training paths play the locked sound. A costume item the player can't afford
      // opens the store without it.
      if (cantAfford) {
        // Play saving sound here
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_LOCKED, 1);

        // If not enough show the purchase menu
        UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_STORE);
      }
    }
    else if (SkiCareer.hasItem(myActiveList, itemIndex)) {
      // An owned item is equipped without spending. This branch does not call either Save itself.
      SkiCareer.EquipItem(myActiveList, itemIndex);
    } else {
      int cashCost = item.GetCashPrice();
      if ( canAfford(cashCost, item.GetSPPrice()) ) {

        Spend(cashCost, item.GetSPPrice());
        // Marks the item owned, equips it, and checks the item achievements before both stores are
        // saved.
        SkiCareer.setItem(myActiveList, itemIndex);
        SkiCareer.EquipItem(myActiveList, itemIndex);
        SkiCareer.CheckForAllItemsAchivements();
        SkiCareer.Save();
        SaveData.Instance().Save();

        //Log this event and the type of cost
        string playerName = SaveData.Instance().getProfileUsername();
        string itemName = item.GetItemName(myActiveList);

        // The event name combines the item name with its index. For example, item "X" at index 3
        // gives "Purchased Item X level 3".
        string eventName = "Purchased Item " + itemName + " level " + itemIndex;

        Dictionary<string, object> analyticsData = new Dictionary<string, object>();
        analyticsData.Add("User",playerName);
        Analytics.CustomEvent(eventName, analyticsData);


        LogSpend(cashCost, item.GetSPPrice(), "Wearable", itemIndex, itemName);
      } else {
        UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_STORE);
      }
    }
  }

  /// <summary>
  /// Skips a zero or negative cost, so a free currency leaves that balance untouched.
  /// </summary>
  private void Spend(int aCashCost, int aSPCost) {
    if (aCashCost > 0) {
      SaveData.Instance().removeCash(aCashCost);
    }

    if (aSPCost > 0) {
      SaveData.Instance().removeSP(aSPCost);
    }
  }

  /// <summary>
  /// Both balances must cover their costs. This is the same test CalcItemStatus uses for
  /// CAN_AFFORD.
  /// </summary>
  private bool canAfford(int aCashCost, int aSPCost) {
    int cash = SaveData.Instance().getCash();
    int sp = SaveData.Instance().getSP();

    if (cash >= aCashCost && sp >= aSPCost) {
      return true;
    } else {
      return false;
    }
  }

  /// <summary>
  /// Checks achievements before leaving so any award is included in the Save at the end.
  /// </summary>
  public void onBackButtonPressed() {

    // Check for and possibly give costume and item achievements
    SkiCareer.CheckForAllItemsAchivements();

    AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);
    UIFEManager.Instance().ReturnToPreviousScreen();

    SaveData.Instance().Save();
  }

  /// <summary>
  /// Resets all six tab buttons. Each tab handler calls this first and then highlights its own
  /// button.
  /// </summary>
  private void DeSelectButtons() {
    myTrainingBGColor.color = myBBgColorDeSelected;
    myTrainingIconColor.color = myIconColorDeSelected;

    myHelmetBGColor.color = myBBgColorDeSelected;
    myHelmetIconColor.color = myIconColorDeSelected;

    mySuitsBGColor.color = myBBgColorDeSelected;
    mySuitsIconColor.color = myIconColorDeSelected;

    myBootsBGColor.color = myBBgColorDeSelected;
    myBootsIconColor.color = myIconColorDeSelected;

    myGlovesBGColor.color = myBBgColorDeSelected;
    myGlovesIconColor.color = myIconColorDeSelected;

    mySkisBGColor.color = myBBgColorDeSelected;
    mySkisIconColor.color = myIconColorDeSelected;
  }

  /// <summary>
  /// Unlike the costume tabs, this leaves myLastActiveList unchanged.
  /// </summary>
  public void onSelectTrainingPressed(){
    AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

    DeSelectButtons();
    myTrainingBGColor.color = myBBgColorSelected;
    myTrainingIconColor.color = myIconColorSelected;

    myGlovesItemList.gameObject.SetActive(false);
    myBootsItemList.gameObject.SetActive(false);
    mySuitsItemList.gameObject.SetActive(false);
    myHelmetsItemList.gameObject.SetActive(false);
    mySkisItemList.gameObject.SetActive (false);
    myTrainingItemList.gameObject.SetActive(true);

    myActiveList = ItemsData.Type.TRAINING;
    SaveData.Instance().dressInCurrentCostume();
  }

  /// <summary>
  /// The costume tab handlers share a pattern: highlight the button, show only their list, record
  /// the category as both active and last, then re-dress the model so a preview from the previous
  /// tab is cleared.
  /// </summary>
  public void onSelectHelmetsPressed() {
    AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

    DeSelectButtons();
    myHelmetBGColor.color = myBBgColorSelected;
    myHelmetIconColor.color = myIconColorSelected;

    myGlovesItemList.gameObject.SetActive(false);
    myBootsItemList.gameObject.SetActive(false);
    mySuitsItemList.gameObject.SetActive(false);
    myHelmetsItemList.gameObject.SetActive(true);
    mySkisItemList.gameObject.SetActive (false);
    myTrainingItemList.gameObject.SetActive(false);

    myActiveList = myLastActiveList = ItemsData.Type.HELMETS;
    SaveData.Instance().dressInCurrentCostume();
  }

  public void onSelectBootsPressed(){
    AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

    DeSelectButtons();
    myBootsBGColor.color = myBBgColorSelected;
    myBootsIconColor.color = myIconColorSelected;

    myBootsItemList.gameObject.SetActive(true);
    myGlovesItemList.gameObject.SetActive(false);
    mySuitsItemList.gameObject.SetActive(false);
    myHelmetsItemList.gameObject.SetActive(false);
    mySkisItemList.gameObject.SetActive (false);
    myTrainingItemList.gameObject.SetActive(false);

    myActiveList = myLastActiveList = ItemsData.Type.BOOTS;
    SaveData.Instance().dressInCurrentCostume();
  }

  public void onSelectGlovesPressed(){
    AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

    DeSelectButtons();
    myGlovesBGColor.color = myBBgColorSelected;
    myGlovesIconColor.color = myIconColorSelected;

    myGlovesItemList.gameObject.SetActive(true);
    myBootsItemList.gameObject.SetActive(false);
    mySuitsItemList.gameObject.SetActive(false);
    myHelmetsItemList.gameObject.SetActive(false);
    mySkisItemList.gameObject.SetActive (false);
    myTrainingItemList.gameObject.SetActive(false);

    myActiveList = myLastActiveList = ItemsData.Type.GLOVES;
    SaveData.Instance().dressInCurrentCostume();
  }

  public void onSelectSuitPressed(){
    AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

    DeSelectButtons();
    mySuitsBGColor.color = myBBgColorSelected;
    mySuitsIconColor.color = myIconColorSelected;

    myGlovesItemList.gameObject.SetActive(false);
    myBootsItemList.gameObject.SetActive(false);
    mySuitsItemList.gameObject.SetActive(true);
    myHelmetsItemList.gameObject.SetActive(false);
    mySkisItemList.gameObject.SetActive (false);
    myTrainingItemList.gameObject.SetActive(false);

    myActiveList = myLastActiveList = ItemsData.Type.SUITS;
    SaveData.Instance().dressInCurrentCostume();
  }

  public void onSelectSkisPressed(){
    AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK, 1);

    DeSelectButtons();

    mySkisBGColor.color = myBBgColorSelected;
    mySkisIconColor.color = myIconColorSelected;

    myGlovesItemList.gameObject.SetActive(false);
    myBootsItemList.gameObject.SetActive(false);
    mySuitsItemList.gameObject.SetActive(false);
    myHelmetsItemList.gameObject.SetActive(false);
    mySkisItemList.gameObject.SetActive(true);
    myTrainingItemList.gameObject.SetActive(false);

    myActiveList = myLastActiveList = ItemsData.Type.SKIS;
    SaveData.Instance().dressInCurrentCostume();
  }

  /// <summary>
  /// Sends an AppsFlyer rich event only when the SP price is positive, so purchases that cost only
  /// cash send nothing here. The level argument is sent as the content id.
  /// </summary>
  private void LogSpend(int aCashPrice, int aSPPrice, string aType, int aLevel, string aItemName)
  {
      if (aSPPrice > 0) {
          Dictionary<string, string> eventValues = new Dictionary<string, string>();
          eventValues.Add("af_price", aSPPrice.ToString());
          eventValues.Add("af_content_id", aLevel.ToString());
          eventValues.Add("af_content_type", aType);
          eventValues.Add("af_content", aItemName);

          AppsFlyer.trackRichEvent("af_spent_credits", eventValues);
      }
  }

}
