/*
 * Stores the outcome of two jumps for one jumper and computes each jump's score. SetResult records
 * distance and the four concentration values for jump 1 or, for any other number, jump 2. It then
 * derives five randomised judge marks from jump and landing quality, rounds them to half points,
 * keeps the middle three and adds distance points relative to the K-point. The remaining methods
 * read the stored values back.
 */
using UnityEngine;

public class JumpResult {

    //Result values
    public float myJumpDistance1;
    public float myJumpDistance2;
    public int myJumpScore1;
    public int myJumpScore2;
    public float[] myJumpJudgesScores1;
    public float[] myJumpJudgesScores2;
    public float myConcentrationLaunch1;
    public float myConcentrationJump1;
    public float myConcentrationLand1;
    public float myConcentrationBalance1;
    public float myConcentrationLaunch2;
    public float myConcentrationJump2;
    public float myConcentrationLand2;
    public float myConcentrationBalance2;

    public JumpResult() {
        // Five judges per jump; every index loop in this class assumes this length.
        myJumpJudgesScores1 = new float[5];
        myJumpJudgesScores2 = new float[5];

        for (int i = 0; i < 5; i++) {
            myJumpJudgesScores1[i] = myJumpJudgesScores2[i] = 0f;
        }

        myJumpDistance1 = myJumpDistance2 = 0f;
        myJumpScore1 = myJumpScore2 = 0;
        myConcentrationLaunch1 = myConcentrationJump1 = myConcentrationLand1 = myConcentrationBalance1 = 0f;
        myConcentrationLaunch2 = myConcentrationJump2 = myConcentrationLand2 = myConcentrationBalance2 = 0;
    }

    /// <summary>
    /// Zeroes only the distance, score and judge marks of jump 2; its concentration values are
    /// kept.
    /// </summary>
    public void Set2ndFailJump() {
        myJumpDistance2 = 0f;
        myJumpScore2 = 0;
        for (int i = 0; i < 5; i++) {
            myJumpJudgesScores2[i] = 0f;
        }
    }

    public void SetResult(int aJumpNumber, float aDistance, float aKPointForReference, float aLaunchPercent, float aJumpPercent, float aLandPercent, float aTotalBalancingPercent, bool aDidFallFlag) {
        if (aJumpNumber == 1) {
            myJumpDistance1 = aDistance;
            myConcentrationBalance1 = aTotalBalancingPercent;
            myConcentrationLaunch1 = aLaunchPercent;
            myConcentrationJump1 = aJumpPercent;
            myConcentrationLand1 = aLandPercent;

        } else {

            myJumpDistance2 = aDistance;
            myConcentrationBalance2 = aTotalBalancingPercent;
            myConcentrationLaunch2 = aLaunchPercent;
            myConcentrationJump2 = aJumpPercent;
            myConcentrationLand2 = aLandPercent;
        }

        float lJumpFactor = 1f - aJumpPercent;
        float lLandingFactor = 1f - aLandPercent;
        // With percentages between 0 and 1, a fall deducts a flat 8; otherwise jump and landing
        // each deduct up to 4, e.g. 0.5 and 0.5 give 20.8 - (2 + 2) = 16.8.
        float lBaseScore = 20.8f - ( aDidFallFlag ?  8f  :  4f * lJumpFactor + 4f * lLandingFactor);

        if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO) {
            // Pro mode also deducts up to 8 for poor balance, so with inputs in 0..1 the base
            // stays at or above 4.8.
            lBaseScore -= 8.0f * (1.0f - aTotalBalancingPercent);
        } 

        // Each judge subtracts a random 0 to 1.5 points from the same base, so the marks differ
        // only by this spread.
        float lJudgeScore1 = lBaseScore - 0.05f * Random.Range(0f, 30f);
        float lJudgeScore2 = lBaseScore - 0.05f * Random.Range(0f, 30f);
        float lJudgeScore3 = lBaseScore - 0.05f * Random.Range(0f, 30f);
        float lJudgeScore4 = lBaseScore - 0.05f * Random.Range(0f, 30f);
        float lJudgeScore5 = lBaseScore - 0.05f * Random.Range(0f, 30f);

        if (aJumpNumber == 1) {
            myJumpJudgesScores1[0] = roundJudgesScore(lJudgeScore1);
            myJumpJudgesScores1[1] = roundJudgesScore(lJudgeScore2);
            myJumpJudgesScores1[2] = roundJudgesScore(lJudgeScore3);
            myJumpJudgesScores1[3] = roundJudgesScore(lJudgeScore4);
            myJumpJudgesScores1[4] = roundJudgesScore(lJudgeScore5);

            float lFinalScore = 0f;
            for (int i = 0; i < 5; i++) {
                lFinalScore += myJumpJudgesScores1[i];
            }

            // Subtracting the lowest and highest leaves the sum of the middle three, e.g. marks
            // 16.5, 17, 16, 15.5, 16.5 sum to 81.5 and give 81.5 - 15.5 - 17 = 49.
            lFinalScore -= myJumpJudgesScores1[getLowestJudgeScoreIndex(1)];
            lFinalScore -= myJumpJudgesScores1[getHighestJudgeScoreIndex(1)];

            lFinalScore += GetPointsForDistance(aKPointForReference, myJumpDistance1);

            // The cast truncates, so 49 plus 69 distance points gives 118, and a total of 118.9
            // would also give 118.
            myJumpScore1 = (int) lFinalScore;

        } else {
            myJumpJudgesScores2[0] = roundJudgesScore(lJudgeScore1);
            myJumpJudgesScores2[1] = roundJudgesScore(lJudgeScore2);
            myJumpJudgesScores2[2] = roundJudgesScore(lJudgeScore3);
            myJumpJudgesScores2[3] = roundJudgesScore(lJudgeScore4);
            myJumpJudgesScores2[4] = roundJudgesScore(lJudgeScore5);

            float lFinalScore = 0f;
            for (int i = 0; i < 5; i++) {
                lFinalScore += myJumpJudgesScores2[i];
            }

            lFinalScore -= myJumpJudgesScores2[getLowestJudgeScoreIndex(2)];

            lFinalScore -= myJumpJudgesScores2[getHighestJudgeScoreIndex(2)];

            lFinalScore += GetPointsForDistance(aKPointForReference, myJumpDistance2);
            myJumpScore2 = (int)lFinalScore;
        }

    }

    /// <summary>
    /// Gives 60 points at the K-point when K is below 180, else 90, scaled down linearly for
    /// shorter jumps and extended per extra metre beyond it; aKPointDistance must be non-zero for
    /// the ratio.
    /// </summary>
    private float GetPointsForDistance( float aKPointDistance, float aDistance ) { 
        float lDistancePoints = 0f;
        float lKPointPoints = aKPointDistance<180f ? 60.0f : 90.0f;  

        float lKPointRatio = Mathf.Min(aDistance / aKPointDistance, 1.0f);

        lDistancePoints += lKPointPoints * lKPointRatio;
        
        if (aDistance > aKPointDistance) { 

            float lExtraMeters = aDistance - aKPointDistance;

            // For K at or below 100 both this and the next branch apply, so each extra metre earns
            // 3.8 points: K 90 at distance 95 gives 60 + 5 × 3.8 = 79.
            if (aKPointDistance<=100.0f) {
                lDistancePoints += lExtraMeters * 2.0f;    // provide additional points for HS100. 
            }
            // K 120 at distance 125 gives 60 + 5 × 1.8 = 69; at distance 108 it gives 60 × 0.9 =
            // 54 with no extra.
            if (aKPointDistance < 180f) {
                lDistancePoints += lExtraMeters * 1.8f;
            }else { 
                lDistancePoints += lExtraMeters * 1.2f;
            }
        }
        return lDistancePoints;
    }

    private int getLowestJudgeScoreIndex(int aJumpNumber) {
        // Starts at 20, the highest mark roundJudgesScore allows, and uses <= so a mark is always
        // found and ties resolve to the last index.
        float lLowestScore = 20;
        int lIndex = 0;
        for (int q = 0; q < 5; q++) {
            float lJudge;
            if (aJumpNumber == 1) {
                lJudge = myJumpJudgesScores1[q];
            } else {
                lJudge = myJumpJudgesScores2[q];
            }

            if (lJudge <= lLowestScore) {
                lLowestScore = lJudge;
                lIndex = q;
            }
        }
        return lIndex;
    }


    private int getHighestJudgeScoreIndex(int aJumpNumber) {
        // Starts at 0 and uses >= so ties resolve to the last index; if all five marks are equal
        // both searches return index 4, and subtracting it twice still leaves three marks' worth.
        float lHighestScore = 0f;
        int lIndex = 0;
        for (int z = 0; z < 5; z++) {
            float lJudge;
            if (aJumpNumber == 1) {
                lJudge = myJumpJudgesScores1[z];
            } else {
                lJudge = myJumpJudgesScores2[z];
            }

            if (lJudge >= lHighestScore) {
                lHighestScore = lJudge;
                lIndex = z;
            }
        }
        return lIndex;
    }



    /// <summary>
    /// Clamps to 20 and rounds the fraction to the nearest half point, e.g. 16.3 becomes 16.5 and
    /// 16.8 becomes 17.0.
    /// </summary>
    private float roundJudgesScore(float aPoints) {

        if (aPoints>20f) { 
            aPoints = 20f;
        }
        int lInteger = (int)aPoints;
        aPoints -= (float)lInteger;

        if (aPoints < 0.25f) {
            aPoints = 0.0f;
        } else if (aPoints < 0.75f) {
            aPoints = 0.5f;

        } else {
            aPoints = 1.0f;
        }
        return (float)lInteger + aPoints;
    }

    //Utility Functions
    public float GetConcentrationLaunch1() {
        return myConcentrationLaunch1;
    }

    public float GetConcentrationLaunch2() {
        return myConcentrationLaunch2;
    }

    public float GetConcentrationJump1() {
        return myConcentrationJump1;
    }

    public float GetConcentrationJump2() {
        return myConcentrationJump2;
    }

    public float GetConcentrationLand1() {
        return myConcentrationLand1;
    }

    public float GetConcentrationLand2() {
        return myConcentrationLand2;
    }

    public float GetJumpDistance1() {
        return myJumpDistance1;
    }

    public float GetJumpDistance2() {
        return myJumpDistance2;
    }

    public float GetBalance1() {
        return myConcentrationBalance1;
    }

    public float GetBalance2() {
        return myConcentrationBalance2;
    }

    public int GetJumpScore1() {
        return myJumpScore1;
    }

    public int GetJumpScore2() {
        return myJumpScore2;
    }

    /// <summary>
    /// Sum of both stored jump scores; a failed second jump contributes 0 after Set2ndFailJump.
    /// </summary>
    public int GetJumpTotalScore() {
        return myJumpScore1+myJumpScore2;
    }

    /// <summary>
    /// Any number other than 1 selects jump 2, as in SetResult.
    /// </summary>
    public int GetJumpScore( int aJumpNumber ) {
        if (aJumpNumber == 1) { 
            return myJumpScore1;
        }
        return myJumpScore2;
    }

    public float GetJumpJudgeResult( int aJumpNumer, int aJudgeIndex ) {
        if (aJumpNumer == 1) {
            return myJumpJudgesScores1[aJudgeIndex];
        }
        return myJumpJudgesScores2[aJudgeIndex];
    }
}
