using System;

[Serializable]
public class GStateData
{
    /// <summary>
    /// Not serialized. TryLoadGameState points it at the chosen size's record.
    /// </summary>
    public static GStateData current;
    public bool isGameStateSaveAvailable;
    public int gameStateScore;
    public bool wasGameStateSaveLoaded; // Flag to check if this data is already loaded
    public int[,,] gameBoardState = new int[8, 8, 3];
}
