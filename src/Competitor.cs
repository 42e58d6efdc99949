/*
 * Models one entrant in a competition: the local player when the AI index is -1, otherwise an AI
 * player, each with a running points total. Name, flag, costume and level come from the profile
 * for the player and from the AI roster for others. Points added to an AI entrant are also added
 * to that player's career total in SkiCareer.
 */
using System;
using UnityEngine;

[Serializable]
public class Competitor
{
    /// <summary>
    /// -1 marks the local player; any other value indexes AIPlayers and SkiCareer's AI totals.
    /// </summary>
    public Competitor(int aAIPlayerIndex)
    {
        myAIPlayerIndex = aAIPlayerIndex;
        myPoints = 0;
    }

    public string GetName()
    {
        if (myAIPlayerIndex == -1)
            return SaveData.Instance().getProfileUsername();

        return AIPlayers.Instance().GetPlayer(myAIPlayerIndex).myName;
    }

    public Sprite GetNationalityFlag()
    {
        if (myAIPlayerIndex == -1)
            return NationData.Instance().GetFlag(SaveData.Instance().getProfileNation());

        return NationData.Instance().GetFlag(AIPlayers.Instance().GetPlayer(myAIPlayerIndex).myNationality);
    }

    public SkiJumperData.Costume GetCostume()
    {
        if (myAIPlayerIndex == -1)
            return SaveData.Instance().getCostume();

        int costumeIndex = AIPlayers.Instance().GetPlayer(myAIPlayerIndex).myCostumeIndex;
        // An AI player uses one index for all five costume parts.
        return new SkiJumperData.Costume(costumeIndex, costumeIndex, costumeIndex, costumeIndex, costumeIndex);
    }

    public void SetPoints(int aNumPoints)
    {
        myPoints = aNumPoints;
    }

    public int GetPoints()
    {
        return myPoints;
    }

    public void AddPoints(int aNumPoints)
    {
        myPoints += aNumPoints;

        // Only AI points are copied into the career totals; the player's points are kept only in
        // this object.
        if (myAIPlayerIndex != -1)
            SkiCareer.AddAITotalPoints(myAIPlayerIndex, aNumPoints);
    }

    public int GetLevel()
    {
        if (myAIPlayerIndex == -1)
            return (int)SkiCareer.getLevel();

        int level = AIPlayers.Instance().GetPlayer(myAIPlayerIndex).myLevel;

        int totalPoints = SkiCareer.GetAIPlayerTotalPointsScored(myAIPlayerIndex);
        if (totalPoints > 0)
        {
            // Integer division: a base level of 3 with 250 career points gives 3 + 250/120 = 5.
            level += totalPoints / 120;
        }

        return level;
    }

    public int GetAIPlayerIndex() { return myAIPlayerIndex; }

    public static int SortCompetitorsByPoints(Competitor p1, Competitor p2)
    {
        // Arguments are compared in reverse, so List.Sort orders the highest points first.
        return p2.myPoints.CompareTo(p1.myPoints);
    }

    private int myAIPlayerIndex;
    private int myPoints;
}
