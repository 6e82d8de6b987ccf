using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Logs the player in to Facebook and shares the high score of the mode being played.
/// </summary>
public class FacebookController : MonoBehaviour
{
    public GameController gameController;

    private const string GameLink = "https://www.facebook.com/examplegamepage/";

    public void FacebookLogin()
    {
        FB.LogIn();
    }

    /// <summary>Logs in first when the player is not logged in yet.</summary>
    public void PostNewHighScore()
    {
        if (!FB.IsLoggedIn)
        {
            FacebookLogin();
        }
        int highScore = ZPlayerPrefs.GetInt("HighHard" + gameController.numBlockType);
        FB.ShareLink(GameLink, "My new high score: " + highScore);
    }
}
