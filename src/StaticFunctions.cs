/*
 * Computes a target block value for a mode from its stored best: the smallest power of three above
 * it, found through a float logarithm.
 */
using UnityEngine;

public class StaticFunctions  {

	 public static int CalculateGoalBlock(int numBlockType)
     {
        int prefValue = 0;

        // Only modes 3 to 7 have a stored maximum; any other mode gets goal 0.
        switch (numBlockType)
        {
            case 3:
                prefValue = ZPlayerPrefs.GetInt("HighHard3Max");
                break;
            case 4:
                prefValue = ZPlayerPrefs.GetInt("HighHard4Max");
                break;
            case 5:
                prefValue = ZPlayerPrefs.GetInt("HighHard5Max");
                break;
            case 6:
                prefValue = ZPlayerPrefs.GetInt("HighHard6Max");
                break;
            case 7:
                prefValue = ZPlayerPrefs.GetInt("HighHard7Max");
                break;
            default:
                return 0;
            
        }
        // With no stored value above zero, the goal is the first power, 3.
        if (prefValue < 1)
        {
            return 3;
        }
        // Example: stored 10 gives log3 of about 2.096, truncated to 2 and incremented to 3, so
        // the goal is 27.
        float logValue = Mathf.Log(prefValue, 3);
        Debug.Log("Log-3 of " + prefValue + " calculated to be " + logValue);
        int newValue = (int)logValue;
        Debug.Log(logValue + " truncated to " + newValue);
      
        newValue++;
      
        Debug.Log("Goal value determined to be: " + (int)(Mathf.Pow(3,newValue)));
        
        return (int)(Mathf.Pow(3,newValue));
     }
}
