/*
 * Holds career progress in static fields: seasons, a bitmask of owned items per item type,
 * training counts, base skills and the AI players' accumulated points. Save writes them all to one
 * binary file in the persistent data path, and Load reads them back in the same order or starts a
 * new career when no file exists. Equipped items and skill mods live in SaveData, which this class
 * reads and writes. Load or CreateNew must run before the season and cup getters, which read the
 * first season.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public static class SkiCareer
{
    public static void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any earlier save.
        FileStream file = File.Create(Application.persistentDataPath + "/savedCareer.gd"); //you can call it anything you want
        // The write order must match the Deserialize calls in Load exactly; a new field has to go
        // in the same position in both.
        bf.Serialize(file, seasons);
        bf.Serialize(file, myItems);
        bf.Serialize(file, myTraining);
        bf.Serialize(file, mySkills);
        bf.Serialize(file, myAiPlayersTotalPoints);
        file.Close();
    }

    public static void Load()
    {
        // A missing file is not an error: a new career is created and saved at once.
        if (File.Exists(Application.persistentDataPath + "/savedCareer.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // closed even when the file can't be read
            using (FileStream file = File.Open(Application.persistentDataPath + "/savedCareer.gd", FileMode.Open))
            {
                // Read back in Save's order, and each cast throws if the stored type differs. The
                // loaded arrays replace the static ones, so their lengths come from the file.
                seasons = (List<SkiSeason>)bf.Deserialize(file);
                myItems = (int[])bf.Deserialize(file);
                myTraining = (int[])bf.Deserialize(file);
                mySkills = (int[])bf.Deserialize(file);
                myAiPlayersTotalPoints = (int[])bf.Deserialize(file);
            }
        }
        else
            CreateNew();
    }

    public static void CreateNew()
    {
        // Each value is a bitmask of owned indices, so 1 means only index 0 is owned.
        myItems[0] = 0;//none
        for (int i = 1; i < myItems.Length; ++i)
        {
            myItems[i] = 1;//bit to indicate a new created skijumper
        }

        for (int i = 0; i < myTraining.Length; ++i)
        {
            myTraining[i] = 0;
        }

        for (int i = 0; i < mySkills.Length; ++i)
        {
            mySkills[i] = 1; //ALl sills start as one
        }

        for (int i = 0; i < myAiPlayersTotalPoints.Length; ++i)
        {
            myAiPlayersTotalPoints[i] = 0;
        }

        // Exactly one season remains afterwards, and the season getters read index 0.
        seasons.Clear();
        seasons.Add(new SkiSeason());

        Save();//Always save after creating a new Career!
    }

    //Player points are stored in Competitor class

    public static void AddAITotalPoints(int aAIPlayerIndex, int aNumPoints)
    {
        // Valid AI indices are 0 to 99; anything outside throws on the array access.
        myAiPlayersTotalPoints[aAIPlayerIndex] += aNumPoints;
    }

    public static int GetAIPlayerTotalPointsScored(int aAIPlayerIndex)
    {
        return myAiPlayersTotalPoints[aAIPlayerIndex];
    }

    //---------------------------------- EVENTS
    public static SkiEvent getCupEvent(SkiCup.SkiCupType aCup, int aIndex)
    {
        return seasons[0].GetCup(aCup).getEvent(aIndex);
    }

    public static SkiCup getSkiCup(SkiCup.SkiCupType aCup)
    {
        return seasons[0].GetCup(aCup);
    }

    public static SkiSeason getSeason()
    {
        return seasons.Count > 0 ? seasons[0] : null;
    }

    public static bool hasItem(ItemsData.Type aType, int aIndex)
    {
        int itemValue = myItems[(int)aType];
        // hasItem(type, 3) tests mask 8. C# uses only the low five bits of a shift count, so index
        // 32 tests the same bit as index 0.
        int itemBit = 1 << aIndex;

        return (itemValue & itemBit) != 0;
    }

    public static bool setItem(ItemsData.Type aType, int aIndex)
    {
        int itemValue = myItems[(int)aType];
        itemValue |= (1 << aIndex);
        myItems[(int)aType] = itemValue;

        // Always returns true; setting an already owned bit changes nothing.
        return true;
    }

    public static bool isItemEquiped(ItemsData.Type aType, int aIndex)
    {
        switch (aType)
        {
            case ItemsData.Type.BOOTS:
                return SaveData.Instance().getBootsIndex() == aIndex;
            case ItemsData.Type.SUITS:
                return SaveData.Instance().getSuitIndex() == aIndex;
            case ItemsData.Type.GLOVES:
                return SaveData.Instance().getGlovesIndex() == aIndex;
            case ItemsData.Type.HELMETS:
                return SaveData.Instance().getHelmetIndex() == aIndex;
            case ItemsData.Type.SKIS:
                return SaveData.Instance().getSkisIndex() == aIndex;
            default:
                return false;
        }
    }

    public static void EquipItem(ItemsData.Type aType, int aIndex)
    {
        switch (aType)
        {
            case ItemsData.Type.BOOTS:
                SaveData.Instance().setBootsIndex(aIndex);
                break;
            case ItemsData.Type.SUITS:
                SaveData.Instance().setSuitIndex(aIndex);
                break;
            case ItemsData.Type.GLOVES:
                SaveData.Instance().setGlovesIndex(aIndex);
                break;
            case ItemsData.Type.HELMETS:
                SaveData.Instance().setHelmetIndex(aIndex);
                break;
            case ItemsData.Type.SKIS:
                SaveData.Instance().setSkisIndex(aIndex);
                break;
            default:
                break;
        }
    }

    //If have all costumes
    public static void CheckForAllItemsAchivements()
    {
        CheckForAllItemsProGlide();
        CheckForAllItemsFireball();
        CheckForAllItemsCheckmate();
        CheckForAllItemsSuperhero();
        CheckForAllItemsElite();

        // High Tech needs indices 0 to 6 owned for all five types. The per-set checks above run
        // first, so each complete set is reported even when this check fails.
        for (int i = 0; i < 7; i++)
        {
            if (!(hasItem(ItemsData.Type.BOOTS, i) &&
                  hasItem(ItemsData.Type.SUITS, i) &&
                  hasItem(ItemsData.Type.GLOVES, i) &&
                  hasItem(ItemsData.Type.HELMETS, i) &&
                  hasItem(ItemsData.Type.SKIS, i)))
                return;
        }

        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementHighTech);
    }

    public static void CheckForAllItemsProGlide()
    {
        if (!(hasItem(ItemsData.Type.BOOTS, 2) &&
              hasItem(ItemsData.Type.SUITS, 2) &&
              hasItem(ItemsData.Type.GLOVES, 2) &&
              hasItem(ItemsData.Type.HELMETS, 2) &&
              hasItem(ItemsData.Type.SKIS, 2)))
            return;

        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementProGlide);
    }

    public static void CheckForAllItemsFireball()
    {
        if (!(hasItem(ItemsData.Type.BOOTS, 3) &&
              hasItem(ItemsData.Type.SUITS, 3) &&
              hasItem(ItemsData.Type.GLOVES, 3) &&
              hasItem(ItemsData.Type.HELMETS, 3) &&
              hasItem(ItemsData.Type.SKIS, 3)))
            return;

        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementFireball);
    }

    public static void CheckForAllItemsCheckmate()
    {
        if (!(hasItem(ItemsData.Type.BOOTS, 4) &&
                      hasItem(ItemsData.Type.SUITS, 4) &&
                      hasItem(ItemsData.Type.GLOVES, 4) &&
                      hasItem(ItemsData.Type.HELMETS, 4) &&
                      hasItem(ItemsData.Type.SKIS, 4)))
            return;

        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementCheckmate);
    }

    public static void CheckForAllItemsSuperhero()
    {
        if (!(hasItem(ItemsData.Type.BOOTS, 5) &&
                      hasItem(ItemsData.Type.SUITS, 5) &&
                      hasItem(ItemsData.Type.GLOVES, 5) &&
                      hasItem(ItemsData.Type.HELMETS, 5) &&
                      hasItem(ItemsData.Type.SKIS, 5)))
            return;

        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementSuperhero);
    }

    public static void CheckForAllItemsElite()
    {
        if (!(hasItem(ItemsData.Type.BOOTS, 6) &&
                      hasItem(ItemsData.Type.SUITS, 6) &&
                      hasItem(ItemsData.Type.GLOVES, 6) &&
                      hasItem(ItemsData.Type.HELMETS, 6) &&
                      hasItem(ItemsData.Type.SKIS, 6)))
            return;

        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementElite);
    }

    public static int getEquipedIndex(ItemsData.Type aType)
    {
        switch (aType)
        {
            case ItemsData.Type.BOOTS:
                return SaveData.Instance().getBootsIndex();
            case ItemsData.Type.SUITS:
                return SaveData.Instance().getSuitIndex();
            case ItemsData.Type.GLOVES:
                return SaveData.Instance().getGlovesIndex();
            case ItemsData.Type.HELMETS:
                return SaveData.Instance().getHelmetIndex();
            case ItemsData.Type.SKIS:
                return SaveData.Instance().getSkisIndex();
            default:
                return 0;
        }
    }

    public static int getTrainingCount(int aIndex)
    {
        return myTraining[aIndex];
    }

    public static int increaseTrainingCount(int aIndex)
    {
        // Post-increment returns the count before the increase: a stored 2 returns 2 and leaves 3.
        return myTraining[aIndex]++;
    }

    public static int getSkill(ItemsData.Skill aSkill)
    {
        return mySkills[(int)aSkill];
    }

    public static int getSkillTotal(ItemsData.Skill aSkill)
    {
        // Adds the base skill to the modifier SaveData keeps for it.
        return mySkills[(int)aSkill] + SaveData.Instance().getSkillMod(aSkill);
    }

    //This is used by the progress bar to let the player know the points thats been earned in the Season
    public static int getSkillsTotal()
    {
        int total = 0;
        // Walks LANDING to FLIGHT by incrementing the enum, which relies on these being five
        // consecutive values matching the slots of mySkills.
        for (ItemsData.Skill skill = ItemsData.Skill.LANDING; skill <= ItemsData.Skill.FLIGHT; ++skill)
            total += mySkills[(int)skill] + SaveData.Instance().getSkillMod(skill);

        return total;
    }

    public static void increaseSkills(ItemsData.ItemData aItem)
    {
        // Adds an item's modifiers to the base skills themselves, which Save then stores; these
        // are separate from the SaveData mods.
        mySkills[(int)ItemsData.Skill.LANDING] += aItem.myLandingMod;
        mySkills[(int)ItemsData.Skill.TAKEOFF] += aItem.myTakeOffMod;
        mySkills[(int)ItemsData.Skill.INRUN] += aItem.myInRunMod;
        mySkills[(int)ItemsData.Skill.FOCUS] += aItem.myFocusMod;
        mySkills[(int)ItemsData.Skill.FLIGHT] += aItem.myFlightMod;
    }

    public static int getSkillsCombinedBaseScore()
    {
        return mySkills[0] + mySkills[1] + mySkills[2] + mySkills[3] + mySkills[4];
    }

    public static float getLevel()
    {
        float combinedBaseScoreWithMods = getSkillsCombinedBaseScore() + SaveData.Instance().getSkillModCombinedTotal();

        // Average over the five skills in float division: a base total of 12 plus mods of 3 gives
        // 3.0.
        return combinedBaseScoreWithMods / 5;
    }

    public static int getCashForLevel(int lvl)
    {
        // Level 8 gives 1100, 9 gives 1300, 10 gives 1500, 11 gives 1550 and 12 gives 1600, so
        // cash climbs fastest from 8 to 10 and slowest after.
        if (lvl <= 8)
        {
            return ((lvl * 100) + 300);
        }
        else if (lvl <= 10)
        {
            return (((lvl - 8) * 200) + 1100);
        }
        else
        {
            return (((lvl - 11) * 50) + 1550);
        }
    }

    /// <summary>
    /// With aMax 10, the bounds are ceil(5)=5 and ceil(7.5)=8: places 4–5 get 0.6, 6–8 get 0.5 and
    /// 9–10 get 0.4. With aMax 4, place 4 passes both bounds (2 and 3) and gets 0.4.
    /// </summary>
    public static float getPlaceMultiplier(int aPlace, int aMax)
    {
        if (aPlace == 1)
            return 1.0f;
        else if (aPlace == 2)
            return 0.9f;
        else if (aPlace == 3)
            return 0.8f;
        else if (aPlace >= 4 && aPlace <= Mathf.Ceil(aMax * 0.5f))
            return 0.6f;
        else if (aPlace > Mathf.Ceil(aMax * 0.5f) && aPlace <= Mathf.Ceil(aMax * 0.75f))
            return 0.5f;
        else
            return 0.4f;
    }


    private static List<SkiSeason> seasons = new List<SkiSeason>();
    /// <summary>
    /// One bitmask per item type, indexed by ItemsData.Type.
    /// </summary>
    private static int[] myItems = new int[(int)ItemsData.Type.MAX];
    /// <summary>
    /// Eight training counters, indexed directly by the caller's index.
    /// </summary>
    private static int[] myTraining = new int[8];
    /// <summary>
    /// Five base skills indexed by ItemsData.Skill; CreateNew starts each at 1.
    /// </summary>
    private static int[] mySkills = new int[5];

    private static int[] myAiPlayersTotalPoints = new int[100];
}
