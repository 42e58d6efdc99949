using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Builds the results rows from the sorted list and scrolls so the player's row is in view.
/// </summary>
public class ResultsLeaderboard : MonoBehaviour {

    public ResultsEntryComponent myResultsComponentPrefab;

    public GameObject myContent;

    private int playerPosition;

    // Use this for initialization
    void Start()
    {
        CreateEntriesFromCompetitors();
        SetScrollToPlayer(playerPosition, GameHandler.Instance().GetSkiCup().GetCompetitorCount());
    }

    void CreateEntriesFromCompetitors()
    {
        List<CupEventPoints> cupEventPointList = GameHandler.Instance().GetSortedResultList();
        for(int i = 0; i < cupEventPointList.Count; i++)
        {
            if(cupEventPointList[i].myCompetitor.GetAIPlayerIndex() == -1)
            {
                // Records the player's zero-based row index for the scroll.
                playerPosition = i;
            }
            ResultsEntryComponent entry = Instantiate(myResultsComponentPrefab, myContent.transform);
            entry.InitCompetitor(i, cupEventPointList[i].myCompetitor, cupEventPointList[i].myJump1Points, cupEventPointList[i].myJump2Points);
        }
    }

    void SetScrollToPlayer(int aPlayerPosition, int aCompetitorCount)
    {
        aPlayerPosition--;
        aPlayerPosition -= 7;
        if(aPlayerPosition < 0)
        {
            aPlayerPosition = 0;
        }

        // Maps the player's row to a scroll fraction, assuming about seven rows above and below
        // the viewport; e.g. 50 competitors and row 20 give 12 / 35 ≈ 0.34. The last rows stop at
        // the end of the list.
        float normalizedPosition = Mathf.Min(1.0f, (1.0f / ((float)aCompetitorCount - 1 - 7 - 7)) * aPlayerPosition);

        // Vertical scroll position 1 is the top, so the fraction is subtracted from 1.
        gameObject.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1.0f - normalizedPosition);
    }
}
