/*
 * Serializable achievement record: a static shared instance plus seven two-column int arrays, one
 * per generation field, holding between one and nine rows each.
 */
using System;

[Serializable]
public class AchievementData
{
    public static AchievementData current;

    // Achievement tracking arrays
    public int[,] genTwoSave = new int[7, 2];
    public int[,] genThreeSave = new int[9, 2];
    public int[,] genFourSave = new int[7, 2];
    public int[,] genFiveSave = new int[4, 2];
    public int[,] genSixSave = new int[2, 2];
    public int[,] genSevenSave = new int[1, 2];
    public int[,] genEightSave = new int[1, 2];
}
