/*
 * Manages saved in-progress games for block modes 3 through 7, each kept in its own static
 * SaveAndLoad field and its own encrypted file named after the mode. Loading reads a file into its
 * field. TryLoadGameState also points GStateData.current at the loaded slot and reports whether
 * that slot holds a game to continue. DoesGameModeHaveContinueGameData answers the same question
 * from memory without touching disk, so it only reflects what an earlier load or in-game change
 * left there. SaveGameState writes one slot back, and ResetAllLocalGameData clears all slots, the
 * achievements and the per-mode preference keys.
 */
using System;
using UnityEngine;

public class GameStateSaver
{
    /// <summary>
    /// Holds no state; every member of the class is static.
    /// </summary>
    public GameStateSaver()
    {

    }

    // Loads all game state data at once
    public static bool TryLoadAllGameStateData()
    {
        // Slots load in order from 3 to 7. If one throws, the remaining loads are skipped, slots
        // already loaded keep their new data, and false is returned.
        try
        {
            SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard3, "gStateDataHard3.gd");
            SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard4, "gStateDataHard4.gd");
            SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard5, "gStateDataHard5.gd");
            SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard6, "gStateDataHard6.gd");
            SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard7, "gStateDataHard7.gd");
        }
        catch (Exception)
        {
            Debug.Log("Exception during TryLoadGameState. . . ");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Loads only the slot for numBlockMode and makes it the current game state. Returns that
    /// slot's isGameStateSaveAvailable flag. Returns false when the load throws, and also for a
    /// mode outside 3 to 7, in which case GStateData.current is left as it was.
    /// </summary>
    public static bool TryLoadGameState(int numBlockMode)
    {
        try
        {
            switch (numBlockMode) // Determine which game field we are using
            {
                case 3:  // Ensure that every path has a return value
                    SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard3, "gStateDataHard3.gd");
                    // From here GStateData.current refers to the same object as the slot field, so
                    // changes made through it are what SaveGameState(3) writes, as long as the
                    // slot field is not replaced in between.
                    GStateData.current = SaveAndLoad.gStateDataHard3;
                    return SaveAndLoad.gStateDataHard3.isGameStateSaveAvailable;

                case 4:
                    SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard4, "gStateDataHard4.gd");
                    GStateData.current = SaveAndLoad.gStateDataHard4;
                    return SaveAndLoad.gStateDataHard4.isGameStateSaveAvailable;

                case 5:
                    SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard5, "gStateDataHard5.gd");
                    GStateData.current = SaveAndLoad.gStateDataHard5;
                    return SaveAndLoad.gStateDataHard5.isGameStateSaveAvailable;

                case 6:
                    SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard6, "gStateDataHard6.gd");
                    GStateData.current = SaveAndLoad.gStateDataHard6;
                    return SaveAndLoad.gStateDataHard6.isGameStateSaveAvailable;

                case 7:
                    SaveAndLoad.LoadEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard7, "gStateDataHard7.gd");
                    GStateData.current = SaveAndLoad.gStateDataHard7;
                    return SaveAndLoad.gStateDataHard7.isGameStateSaveAvailable;

                default:
                    Debug.Log("Erroneous block mode requested during TryLoadGameState");
                    return false;
            }
        }
        catch (Exception)
        {
            Debug.Log("Exception during TryLoadGameState. . . ");
            return false;
        }
    }

    /// <summary>
    /// Reads only the in-memory slots, so a load has to come first for the answer to match disk.
    /// For example, 5 returns gStateDataHard5's flag as last loaded or changed, and any value
    /// outside 3 to 7 gives false.
    /// </summary>
    public static bool DoesGameModeHaveContinueGameData(int gameModeValue)
    {
        switch (gameModeValue)
        {
            case 3:
                return SaveAndLoad.gStateDataHard3.isGameStateSaveAvailable;

            case 4:
                return SaveAndLoad.gStateDataHard4.isGameStateSaveAvailable;

            case 5:
                return SaveAndLoad.gStateDataHard5.isGameStateSaveAvailable;

            case 6:
                return SaveAndLoad.gStateDataHard6.isGameStateSaveAvailable;

            case 7:
                return SaveAndLoad.gStateDataHard7.isGameStateSaveAvailable;

            default:
                return false;
        }
    }

    /// <summary>
    /// Writes the in-memory slot for the mode to its file, and an unknown mode is only logged.
    /// There is no exception handling here, so a failing save reaches the caller.
    /// </summary>
    public static void SaveGameState(int numBlockMode)
    {
        switch (numBlockMode)
        {
            case 3:
                SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard3, "gStateDataHard3.gd");
                break;

            case 4:
                SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard4, "gStateDataHard4.gd");
                break;

            case 5:
                SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard5, "gStateDataHard5.gd");
                break;

            case 6:
                SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard6, "gStateDataHard6.gd");
                break;

            case 7:
                SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard7, "gStateDataHard7.gd");
                break;

            default:
                Debug.Log("Erroneous block mode during SaveGameState");
                break;

        }
    }

    /// <summary>
    /// All five slots are reset in memory before any is written, so each file receives the cleared
    /// state. The achievements follow the same reset-then-save order.
    /// </summary>
    public static void ResetAllLocalGameData()
    {
        SaveAndLoad.ResetGameStateData(ref SaveAndLoad.gStateDataHard3);
        SaveAndLoad.ResetGameStateData(ref SaveAndLoad.gStateDataHard4);
        SaveAndLoad.ResetGameStateData(ref SaveAndLoad.gStateDataHard5);
        SaveAndLoad.ResetGameStateData(ref SaveAndLoad.gStateDataHard6);
        SaveAndLoad.ResetGameStateData(ref SaveAndLoad.gStateDataHard7);
        SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard3, "gStateDataHard3.gd");
        SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard4, "gStateDataHard4.gd");
        SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard5, "gStateDataHard5.gd");
        SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard6, "gStateDataHard6.gd");
        SaveAndLoad.SaveEncrypted<GStateData>(ref SaveAndLoad.gStateDataHard7, "gStateDataHard7.gd");

        // Reset the achievements
        SaveAndLoad.ResetAchievementData(ref SaveAndLoad.achievementDataEncrypt);
        // Achievements go to their own file, separate from the five game-state slot files.
        SaveAndLoad.SaveEncrypted<AchievementData>(ref SaveAndLoad.achievementDataEncrypt, "achievementDataEncrypt.gd");

        // Reset Game Data
        ZPlayerPrefs.SetInt("HighHard3", 0);
        // Each mode uses keys with the HighHardN prefix. The base key, Max, Gen and Status are set
        // to zero, and Board gets the same fixed string for all five modes.
        ZPlayerPrefs.SetInt("HighHard3Max", 0);
        ZPlayerPrefs.SetInt("HighHard3Gen", 0);
        ZPlayerPrefs.SetInt("HighHard3Status", 0);
        ZPlayerPrefs.SetString("HighHard3Board", "0000000000200000000000000000000000000000000000000000000001000100");
        ZPlayerPrefs.SetInt("HighHard4", 0);
        ZPlayerPrefs.SetInt("HighHard4Max", 0);
        ZPlayerPrefs.SetInt("HighHard4Gen", 0);
        ZPlayerPrefs.SetInt("HighHard4Status", 0);
        ZPlayerPrefs.SetString("HighHard4Board", "0000000000200000000000000000000000000000000000000000000001000100");
        ZPlayerPrefs.SetInt("HighHard5", 0);
        ZPlayerPrefs.SetInt("HighHard5Max", 0);
        ZPlayerPrefs.SetInt("HighHard5Gen", 0);
        ZPlayerPrefs.SetInt("HighHard5Status", 0);
        ZPlayerPrefs.SetString("HighHard5Board", "0000000000200000000000000000000000000000000000000000000001000100");
        ZPlayerPrefs.SetInt("HighHard6", 0);
        ZPlayerPrefs.SetInt("HighHard6Max", 0);
        ZPlayerPrefs.SetInt("HighHard6Gen", 0);
        ZPlayerPrefs.SetInt("HighHard6Status", 0);
        ZPlayerPrefs.SetString("HighHard6Board", "0000000000200000000000000000000000000000000000000000000001000100");
        ZPlayerPrefs.SetInt("HighHard7", 0);
        ZPlayerPrefs.SetInt("HighHard7Max", 0);
        ZPlayerPrefs.SetInt("HighHard7Gen", 0);
        ZPlayerPrefs.SetInt("HighHard7Status", 0);
        ZPlayerPrefs.SetString("HighHard7Board", "0000000000200000000000000000000000000000000000000000000001000100");
    }
}
