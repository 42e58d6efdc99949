/*
 * Holds the game's shop catalogue: fixed tables of training items and five kinds of wearable gear,
 * plus Inspector-filled sprite arrays for their icons. Each entry carries five skill modifiers, a
 * full-flow flag, a cash price, an SP price and a text key. Awake publishes the component as the
 * static instance, and Start packs the six tables into myItemsList in Type order so GetItem can
 * index by category and then by tier. Training entries price themselves with a count read from
 * SkiCareer, so their cash and SP prices rise with that count, while wearable prices stay fixed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemsData : MonoBehaviour
{
    /// <summary>
    /// Category index. The numeric values are the positions Start gives the tables in myItemsList,
    /// so TRAINING=0 up to SKIS=5 must keep that order. MAX is one past the last table and is not a
    /// valid index for GetItem.
    /// </summary>
    public enum Type
    {
        TRAINING=0,
        HELMETS,
        SUITS,
        BOOTS,
        GLOVES,
        SKIS,

        MAX
    }

    /// <summary>
    /// Training IDs 0 to 7 equal each entry's position in myTrainingItemData, so (int)ID also works
    /// as its index. Every wearable shares WEARABLE_ITEM, so its tier is known only from its list
    /// index, and the training price rules fall through to their base price for it.
    /// </summary>
    public enum ItemID
    {
        TRAINING_FLOW = 0,
        TRAINING_COMPLEX,
        TRAINING_FOCUS,

        TRAINING_TAKE_OFF,
        TRAINING_INRUN,
        TRAINING_FLIGHT,
        TRAINING_LANDING,

        TRAINING_SPONSORSHIP,

        WEARABLE_ITEM,
    }

    /// <summary>
    /// LANDING through FLIGHT run in the same order as the five modifier parameters of ItemData;
    /// FULL_FLOW, ALL and NONE follow them.
    /// </summary>
    public enum Skill
    {
        LANDING=0,
        TAKEOFF,
        INRUN,
        FOCUS,
        FLIGHT,
        FULL_FLOW,
        ALL,
        NONE,
    }

    /// <summary>
    /// Immutable record for one shop entry. The modifiers, flag, ID and text key are public
    /// readonly fields, while both prices are private and reach callers only through GetCashPrice
    /// and GetSPPrice.
    /// </summary>
    public class ItemData
    {
        /// <summary>
        /// Arguments map one to one onto the fields in order. For the tables below that means the
        /// landing, take-off, in-run, focus and flight bonuses, then the full-flow flag, the cash
        /// price, the SP price and the text key.
        /// </summary>
        public ItemData(
            ItemID aID,
            int aLandingMod,
            int aTakeOffMod,
            int aInRunMod,
            int aFocusMod,
            int aFlightMod,
            bool aFullFlow,
            int aPriceDollars,
            int aPriceSP,
            string aLocalizedName)
        {
            myID = aID;
            myLandingMod = aLandingMod;
            myTakeOffMod = aTakeOffMod;
            myInRunMod = aInRunMod;
            myFocusMod = aFocusMod;
            myFlightMod = aFlightMod;
            myFullFlow = aFullFlow;
            myPriceDollars = aPriceDollars;
            myPriceSP = aPriceSP;
            myLocalizedName = aLocalizedName;
        }

        /// <summary>
        /// Returns the cash cost of the next purchase. Full flow, sponsorship and wearables pay the
        /// base price. Complex and single-skill trainings add a surcharge that grows with the
        /// training count SkiCareer reports for this ID.
        /// </summary>
        public int GetCashPrice()
        {
            switch(myID)
            {
                case ItemID.TRAINING_FLOW: return myPriceDollars;
                // Complex training adds +325 at the first step and +200 for each further count.
                // With base 475: count 0 gives 475, count 1 gives 800, and count 3 gives 475 + 325
                // + 2*200 = 1200.
                case ItemID.TRAINING_COMPLEX:
                {
                    int count = SkiCareer.getTrainingCount((int)myID);
                    if(count == 0){return myPriceDollars;}
                    else if(count == 1){return myPriceDollars + 325;}
                    else{return myPriceDollars + 325 + ((count-1) * 200);}
                }
                // Single-skill trainings share one curve: +100 at count 1 and +150 for each later
                // count. With base 100: count 1 gives 200, and count 4 gives 100 + 100 + 3*150 =
                // 650.
                case ItemID.TRAINING_FOCUS:
                case ItemID.TRAINING_TAKE_OFF:
                case ItemID.TRAINING_INRUN:
                case ItemID.TRAINING_FLIGHT:
                case ItemID.TRAINING_LANDING:
                {
                    int count = SkiCareer.getTrainingCount((int)myID);
                    if(count == 0){return myPriceDollars;}
                    else if(count == 1){return myPriceDollars + 100;}
                    else{return myPriceDollars + 100 + ((count-1) * 150);}
                }
                case ItemID.TRAINING_SPONSORSHIP: return myPriceDollars;
                default:return myPriceDollars;
            }
        }

        /// <summary>
        /// Passes the ID as an int, so for a wearable the count is requested for the value of
        /// WEARABLE_ITEM, which is 8.
        /// </summary>
        public int GetTrainingCount()
        {
            return SkiCareer.getTrainingCount((int)myID);
        }
        /// <summary>
        /// Returns fixed English names directly, unlike myLocalizedName, which holds a text key.
        /// Every ID outside the training set, including WEARABLE_ITEM, gets the generic default.
        /// </summary>
        public string GetTrainingName()
        {
            switch(myID)
            {
            case ItemID.TRAINING_FLOW:
                return "Full Flow";
            case ItemID.TRAINING_SPONSORSHIP:
                return "Sponsorship";
            case ItemID.TRAINING_COMPLEX:
                return "Complex Training";
            case ItemID.TRAINING_FOCUS:
                return "Reflex Training";
            case ItemID.TRAINING_TAKE_OFF:
                return "Knee Strengthening";
            case ItemID.TRAINING_INRUN:
                return "Inproved Aerodynamics";
            case ItemID.TRAINING_FLIGHT:
                return "V Style Training";
            case ItemID.TRAINING_LANDING:
                return "Telemark Training";
            default:
                return "Wearable Item";
            }
        }

        /// <summary>
        /// Depends only on the argument and never on this entry's own fields, so any ItemData gives
        /// the same label for a category. TRAINING and MAX fall to Unknown.
        /// </summary>
        public string GetItemName(Type aType)
        {
            switch (aType)
            {
                case Type.BOOTS: return "Boots";
                case Type.GLOVES: return "Gloves";
                case Type.HELMETS: return "Helmet";
                case Type.SUITS: return "Suit";
                case Type.SKIS: return "Skis";

                default: return "Unknown";
            }
        }

        /// <summary>
        /// Returns the SP cost of the next purchase. For complex and single-skill training, counts
        /// 0 and 1 cost no SP; after that the base price applies and steps up at counts 5, 8, 12
        /// and 16. Full flow, sponsorship and wearables always pay the base SP.
        /// </summary>
        public int GetSPPrice()
        {
            switch(myID)
            {
            case ItemID.TRAINING_FLOW:
                return myPriceSP;
            // Complex steps are +4 each. With base 4: counts 2 to 4 cost 4, 5 to 7 cost 8, 8 to 11
            // cost 12, 12 to 15 cost 16, and 16 or more cost 20. A negative count lands in default
            // and pays the top price.
            case ItemID.TRAINING_COMPLEX:
                switch(SkiCareer.getTrainingCount((int)myID))
                {
                case 0:
                case 1:
                    return 0;
                case 2:
                case 3:
                case 4:
                    return myPriceSP;
                case 5:
                case 6:
                case 7:
                    return myPriceSP + 4;
                case 8:
                case 9:
                case 10:
                case 11:
                    return myPriceSP + 8;
                case 12:
                case 13:
                case 14:
                case 15:
                    return myPriceSP + 12;
                default:
                    return myPriceSP + 16;
                }
            // Single-skill steps are +1 each. With base 1: counts 2 to 4 cost 1, 5 to 7 cost 2, 8
            // to 11 cost 3, 12 to 15 cost 4, and 16 or more cost 5.
            case ItemID.TRAINING_FOCUS:
            case ItemID.TRAINING_TAKE_OFF:
            case ItemID.TRAINING_INRUN:
            case ItemID.TRAINING_FLIGHT:
            case ItemID.TRAINING_LANDING:
                switch(SkiCareer.getTrainingCount((int)myID))
                {
                case 0:
                case 1:
                    return 0;
                case 2:
                case 3:
                case 4:
                    return myPriceSP;
                case 5:
                case 6:
                case 7:
                    return myPriceSP + 1;
                case 8:
                case 9:
                case 10:
                case 11:
                    return myPriceSP + 2;
                case 12:
                case 13:
                case 14:
                case 15:
                    return myPriceSP + 3;
                default:
                    return myPriceSP + 4;
                }
            case ItemID.TRAINING_SPONSORSHIP:
            case ItemID.WEARABLE_ITEM:
                return myPriceSP;
            default:
                return myPriceSP;
            }
        }

        public readonly ItemID myID;
        public readonly int myLandingMod;
        public readonly int myTakeOffMod;
        public readonly int myInRunMod;
        public readonly int myFocusMod;
        public readonly int myFlightMod;
        public readonly bool myFullFlow;
        /// <summary>
        /// Read only inside GetCashPrice and GetSPPrice, which add the count-based surcharges, so
        /// callers never see the raw base values.
        /// </summary>
        private readonly int myPriceDollars;
        private readonly int myPriceSP;
        public readonly string myLocalizedName;
    }

    /// <summary>
    /// Set by Awake and returned by Instance. It is null until an ItemsData has woken, and if
    /// several exist the last one to wake replaces it.
    /// </summary>
    private static ItemsData s_instance = null;

    /// <summary>
    /// Public so Unity serializes these and they can be filled in the Inspector. The getters below
    /// index them directly, so an index past the assigned length throws IndexOutOfRangeException.
    /// </summary>
    public Sprite[] myBootsImages;
    public Sprite[] myGlovesImages;
    public Sprite[] mySkisImages;
    public Sprite[] myTrainingImages;
    public Sprite[] myHelmetsImages;
    public Sprite[] mySuitsImages;
    /// <summary>
    /// Holds text keys rather than display text; GetSkillText resolves them through
    /// LocalizedTextManager.
    /// </summary>
    public string[] mySkillsText;
    public Sprite[] myHeadImages;

    /// <summary>
    /// Starts empty and is filled by Start with references to the six static tables in the order of
    /// Type, so GetItem works only after Start has run.
    /// </summary>
    public List<List<ItemData>> myItemsList = new List<List<ItemData>>(); 
    /// <summary>
    /// Static and shared by every ItemsData. Entries follow ItemID order, so each training sits at
    /// (int)myID. Full flow has no stat modifiers and is marked only by its flag.
    /// </summary>
    private static readonly List<ItemData> myTrainingItemData = new List<ItemData>{
        new ItemData(ItemID.TRAINING_FLOW, 0, 0, 0, 0, 0, true, 0, 10, "TEXT_TRAINING_FLOW"),
        new ItemData(ItemID.TRAINING_COMPLEX, 1, 1, 1, 1, 1, false, 475, 4, "TEXT_TRAINING_COMPLEX"),
        new ItemData(ItemID.TRAINING_FOCUS, 0, 0, 0, 1, 0, false, 100, 1, "TEXT_TRAINING_FOCUS"),
        new ItemData(ItemID.TRAINING_TAKE_OFF, 0, 1, 0, 0, 0, false, 100, 1, "TEXT_TRAINING_TAKE_OFF"),
        new ItemData(ItemID.TRAINING_INRUN, 0, 0, 1, 0, 0, false, 100, 1, "TEXT_TRAINING_INRUN"),
        new ItemData(ItemID.TRAINING_FLIGHT, 0, 0, 0, 0, 1, false, 100, 1, "TEXT_TRAINING_FLIGHT"),
        new ItemData(ItemID.TRAINING_LANDING, 1, 0, 0, 0, 0, false, 100, 1, "TEXT_TRAINING_LANDING"),
        new ItemData(ItemID.TRAINING_SPONSORSHIP, 0, 0, 0, 0, 0, false, 0, 70, "TEXT_TRAINING_SPONSORSHIP"),
    };

    /// <summary>
    /// Each wearable table has sixteen tiers, and tier 0 is free in both currencies. Boots raise
    /// landing first and add take-off from the seventh tier on.
    /// </summary>
    private static readonly List<ItemData> myBootsItemData = new List<ItemData>{
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 0, false, 0, 0, "TEXT_BOOTS_TIER1"),
        new ItemData(ItemID.WEARABLE_ITEM, 1, 0, 0, 0, 0, false, 700, 0, "TEXT_WEARABLE_TIER2"),
        new ItemData(ItemID.WEARABLE_ITEM, 3, 0, 0, 0, 0, false, 1400, 20, "TEXT_WEARABLE_TIER3"),
        new ItemData(ItemID.WEARABLE_ITEM, 5, 0, 0, 0, 0, false, 2800, 30, "TEXT_WEARABLE_TIER4"),
        new ItemData(ItemID.WEARABLE_ITEM, 8, 0, 0, 0, 0, false, 4200, 50, "TEXT_WEARABLE_TIER5"),
        new ItemData(ItemID.WEARABLE_ITEM, 9, 0, 0, 0, 0, false, 5600, 80, "TEXT_WEARABLE_TIER6"),
        new ItemData(ItemID.WEARABLE_ITEM, 10, 1, 0, 0, 0, false, 6900, 120, "TEXT_WEARABLE_TIER7"),
        new ItemData(ItemID.WEARABLE_ITEM, 11, 2, 0, 0, 0, false, 7500, 130, "TEXT_WEARABLE_TIER8"),
        new ItemData(ItemID.WEARABLE_ITEM, 11, 3, 0, 0, 0, false, 8000, 140, "TEXT_WEARABLE_TIER9"),
        new ItemData(ItemID.WEARABLE_ITEM, 12, 3, 0, 0, 0, false, 8500, 150, "TEXT_WEARABLE_TIER10"),
        new ItemData(ItemID.WEARABLE_ITEM, 12, 4, 0, 0, 0, false, 9000, 160, "TEXT_WEARABLE_TIER11"),
        new ItemData(ItemID.WEARABLE_ITEM, 13, 4, 0, 0, 0, false, 9500, 170, "TEXT_WEARABLE_TIER12"),
        new ItemData(ItemID.WEARABLE_ITEM, 13, 5, 0, 0, 0, false, 10000, 180, "TEXT_WEARABLE_TIER13"),
        new ItemData(ItemID.WEARABLE_ITEM, 14, 5, 0, 0, 0, false, 10500, 190, "TEXT_WEARABLE_TIER14"),
        new ItemData(ItemID.WEARABLE_ITEM, 14, 6, 0, 0, 0, false, 11000, 200, "TEXT_WEARABLE_TIER15"),
        new ItemData(ItemID.WEARABLE_ITEM, 15, 7, 0, 0, 0, false, 11500, 210, "TEXT_WEARABLE_TIER16"),
    };

    /// <summary>
    /// Helmets raise focus and add an in-run bonus from the sixth tier on.
    /// </summary>
    private static readonly List<ItemData> myHelmetsItemData = new List<ItemData>{
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 0, false, 0, 0, "TEXT_HELMET_TIER1"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 1, 0, false, 800, 0, "TEXT_WEARABLE_TIER2"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 3, 0, false, 1600, 20, "TEXT_WEARABLE_TIER3"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 5, 0, false, 3200, 30, "TEXT_WEARABLE_TIER4"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 8, 0, false, 4800, 50, "TEXT_WEARABLE_TIER5"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 1, 9, 0, false, 6400, 80, "TEXT_WEARABLE_TIER6"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 2, 10, 0, false, 9600, 120, "TEXT_WEARABLE_TIER7"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 2, 11, 0, false, 10500, 130, "TEXT_WEARABLE_TIER8"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 3, 11, 0, false, 11000, 140, "TEXT_WEARABLE_TIER9"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 3, 12, 0, false, 11500, 150, "TEXT_WEARABLE_TIER10"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 4, 12, 0, false, 12000, 160, "TEXT_WEARABLE_TIER11"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 4, 13, 0, false, 12500, 170, "TEXT_WEARABLE_TIER12"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 5, 13, 0, false, 13000, 180, "TEXT_WEARABLE_TIER13"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 5, 14, 0, false, 13500, 190, "TEXT_WEARABLE_TIER14"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 6, 14, 0, false, 14000, 200, "TEXT_WEARABLE_TIER15"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 7, 15, 0, false, 14500, 210, "TEXT_WEARABLE_TIER16"), 
    };

    /// <summary>
    /// Suits raise flight and add a focus bonus from the sixth tier on.
    /// </summary>
    private static readonly List<ItemData> mySuitsItemData = new List<ItemData>{
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 0, false, 0, 0, "TEXT_SUIT_TIER1"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 1, false, 1200, 0, "TEXT_WEARABLE_TIER2"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 3, false, 2400, 20, "TEXT_WEARABLE_TIER3"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 5, false, 4800, 30, "TEXT_WEARABLE_TIER4"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 8, false, 9600, 50, "TEXT_WEARABLE_TIER5"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 1, 9, false, 12800, 80, "TEXT_WEARABLE_TIER6"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 2, 9, false, 15000, 120, "TEXT_WEARABLE_TIER7"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 2, 10, false, 16000, 130, "TEXT_WEARABLE_TIER8"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 3, 11, false, 17000, 140, "TEXT_WEARABLE_TIER9"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 4, 11, false, 18000, 150, "TEXT_WEARABLE_TIER10"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 4, 12, false, 19000, 160, "TEXT_WEARABLE_TIER11"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 5, 12, false, 20000, 170, "TEXT_WEARABLE_TIER12"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 5, 13, false, 21000, 180, "TEXT_WEARABLE_TIER13"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 6, 13, false, 22000, 190, "TEXT_WEARABLE_TIER14"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 6, 14, false, 23000, 200, "TEXT_WEARABLE_TIER15"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 7, 15, false, 24000, 210, "TEXT_WEARABLE_TIER16"),
    };

    /// <summary>
    /// Gloves raise in-run and add a flight bonus from the sixth tier on. Their cash price stays at
    /// 8000 from the seventh tier while the SP price keeps climbing.
    /// </summary>
    private static readonly List<ItemData> myGlovesItemData = new List<ItemData>{
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 0, false, 0, 0, "TEXT_GLOVES_TIER1"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 1, 0, 0, false, 600, 0, "TEXT_WEARABLE_TIER2"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 3, 0, 0, false, 800, 20, "TEXT_WEARABLE_TIER3"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 5, 0, 0, false, 1000, 30, "TEXT_WEARABLE_TIER4"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 8, 0, 0, false, 2000, 50, "TEXT_WEARABLE_TIER5"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 9, 0, 1, false, 4000, 80, "TEXT_WEARABLE_TIER6"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 10, 0, 3, false, 8000, 120, "TEXT_WEARABLE_TIER7"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 11, 0, 3, false, 8000, 130, "TEXT_WEARABLE_TIER8"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 11, 0, 4, false, 8000, 140, "TEXT_WEARABLE_TIER9"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 12, 0, 4, false, 8000, 150, "TEXT_WEARABLE_TIER10"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 12, 0, 5, false, 8000, 160, "TEXT_WEARABLE_TIER11"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 13, 0, 5, false, 8000, 170, "TEXT_WEARABLE_TIER12"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 13, 0, 6, false, 8000, 180, "TEXT_WEARABLE_TIER13"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 14, 0, 6, false, 8000, 190, "TEXT_WEARABLE_TIER14"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 14, 0, 7, false, 8000, 200, "TEXT_WEARABLE_TIER15"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 15, 0, 8, false, 8000, 210, "TEXT_WEARABLE_TIER16"), 
    };

    /// <summary>
    /// Skis raise take-off and add a landing bonus from the sixth tier on. They use their own text
    /// key for every tier instead of the shared wearable keys.
    /// </summary>
    private static readonly List<ItemData> mySkisItemData = new List<ItemData>{
        new ItemData(ItemID.WEARABLE_ITEM, 0, 0, 0, 0, 0, false, 0, 0, "TEXT_SKIS_TIER1"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 1, 0, 0, 0, false, 1000, 0, "TEXT_SKIS_TIER2"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 2, 0, 0, 0, false, 2000, 20, "TEXT_SKIS_TIER3"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 5, 0, 0, 0, false, 4000, 30, "TEXT_SKIS_TIER4"),
        new ItemData(ItemID.WEARABLE_ITEM, 0, 8, 0, 0, 0, false, 8000, 50, "TEXT_SKIS_TIER5"),
        new ItemData(ItemID.WEARABLE_ITEM, 1, 10, 0, 0, 0, false, 12000, 80, "TEXT_SKIS_TIER6"),
        new ItemData(ItemID.WEARABLE_ITEM, 2, 12, 0, 0, 0, false, 18000, 120, "TEXT_SKIS_TIER7"),
        new ItemData(ItemID.WEARABLE_ITEM, 3, 12, 0, 0, 0, false, 24000, 140, "TEXT_SKIS_TIER8"),
        new ItemData(ItemID.WEARABLE_ITEM, 4, 12, 0, 0, 0, false, 28000, 160, "TEXT_SKIS_TIER9"),
        new ItemData(ItemID.WEARABLE_ITEM, 4, 13, 0, 0, 0, false, 32000, 180, "TEXT_SKIS_TIER10"),
        new ItemData(ItemID.WEARABLE_ITEM, 5, 13, 0, 0, 0, false, 36000, 200, "TEXT_SKIS_TIER11"),
        new ItemData(ItemID.WEARABLE_ITEM, 6, 13, 0, 0, 0, false, 40000, 220, "TEXT_SKIS_TIER12"),
        new ItemData(ItemID.WEARABLE_ITEM, 7, 14, 0, 0, 0, false, 44000, 240, "TEXT_SKIS_TIER13"),
        new ItemData(ItemID.WEARABLE_ITEM, 8, 14, 0, 0, 0, false, 48000, 260, "TEXT_SKIS_TIER14"),
        new ItemData(ItemID.WEARABLE_ITEM, 9, 14, 0, 0, 0, false, 52000, 280, "TEXT_SKIS_TIER15"),
        new ItemData(ItemID.WEARABLE_ITEM, 10, 15, 0, 0, 0, false, 60000, 300, "TEXT_SKIS_TIER16"),
    };

    public Sprite GetHeadImageForIndex(int aIndex)
    {
        return myHeadImages[aIndex];
    }

    public Sprite GetBootImage(int aIndex)
    {
        return myBootsImages[aIndex];
    }

    public Sprite GetGlovesImage(int aIndex)
    {
        return myGlovesImages[aIndex];
    }

    public Sprite GetSuitImage(int aIndex)
    {
        return mySuitsImages[aIndex];
    }

    public Sprite GetTrainingImage(int aIndex)
    {
        return myTrainingImages[aIndex];
    }

    public Sprite getHelmetImage(int aIndex)
    {
        return myHelmetsImages[aIndex];
    }

    public Sprite getSkisImage(int aIndex)
    {
        return mySkisImages[aIndex];
    }

    /// <summary>
    /// Takes the key at aIndex and returns the string LocalizedTextManager gives for it.
    /// </summary>
    public string GetSkillText(int aIndex)
    {
        return LocalizedTextManager.Instance().GetString(mySkillsText[aIndex]);
    }

    /// <summary>
    /// These per-category lookups read the static tables directly, so unlike GetItem they work
    /// before Start. An index outside 0 to 15 throws ArgumentOutOfRangeException.
    /// </summary>
    public ItemData GetBootItem(int aIndex)
    {
        return myBootsItemData[aIndex];
    }
    public ItemData GetHelmetItem(int aIndex)
    {
        return myHelmetsItemData[aIndex];
    }
    public ItemData GetSuitItem(int aIndex)
    {
        return mySuitsItemData[aIndex];
    }
    public ItemData GetGloveItem(int aIndex)
    {
        return myGlovesItemData[aIndex];
    }
    public ItemData GetSkiItem(int aIndex)
    {
        return mySkisItemData[aIndex];
    }

    /// <summary>
    /// Picks the category table by the Type value, then the entry by aIndex. For example,
    /// GetItem(Type.SUITS, 3) reads mySuitsItemData[3], the 4800 cash tier. Type.MAX, or any call
    /// before Start, is out of range.
    /// </summary>
    public ItemData GetItem(Type aType, int aIndex)
    {
        return myItemsList[(int)aType][aIndex];
    }

	/// <summary>
	/// Awake runs before Start, so other components can reach Instance() from their own Start. The
	/// item tables are not in myItemsList until this object's Start has run.
	/// </summary>
	void Awake () {
        s_instance = this;
    }

    /// <summary>
    /// This add order is what makes (int)Type a valid index into myItemsList. Reordering these
    /// lines or the Type enum breaks GetItem.
    /// </summary>
    private void Start()
    {
        myItemsList.Add(myTrainingItemData);
        myItemsList.Add(myHelmetsItemData);
        myItemsList.Add(mySuitsItemData);
        myItemsList.Add(myBootsItemData);
        myItemsList.Add(myGlovesItemData);
        myItemsList.Add(mySkisItemData);
    }

    /// <summary>
    /// Returns the component registered in Awake, or null if none has woken yet.
    /// </summary>
    public static ItemsData Instance()
    {
        return s_instance;
    }
}
