using UnityEngine;

/**
 * This is the class which holds a competitor and their jump points
 * */
public class CupEventPoints
{
    public float myJump1Points;
    public float myJump2Points;

    public Competitor myCompetitor;

    public CupEventPoints(Competitor aCompetitor, float points1, float points2)
    {
        myCompetitor = aCompetitor;
        myJump1Points = points1;
        myJump2Points = points2;
    }

    /// <summary>
    /// The sort is descending by the total of both jumps. Equal totals compare as 0, so their order
    /// after List.Sort is not fixed.
    /// </summary>
    public static int SortByHighest(CupEventPoints p1, CupEventPoints p2)
    {
        return ((p2.myJump1Points + p2.myJump2Points).CompareTo(p1.myJump1Points + p1.myJump2Points));
    }
}
