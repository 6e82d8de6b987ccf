using System;
using System.Collections;
using System.Linq;
using Leaderboards;
using UnityEngine;

/// <summary>
/// Signs the player in to the leaderboard service and fills the score boards and the player's own
/// record rows from it.
/// </summary>
public class GoogleController : MonoBehaviour
{
    private const string TutorialAchievementId = "tutorial";

    public PlayerScoreListController playerScoreListController;
    // The player's own record rows for modes 3 to 7, in that order.
    public PlayerItemController[] ownRecordItems;
    // The service sends no pictures, so every card shows this one.
    public Sprite defaultProfileImage;

    /// <summary>
    /// On success each own record row loads its score; the rows must be active to run coroutines.
    /// </summary>
    public void SignIn()
    {
        LeaderboardService.SignIn(success =>
        {
            if (!success)
            {
                Debug.Log("Leaderboard sign-in failed");
                return;
            }
            for (int i = 0; i < ownRecordItems.Length; i++)
            {
                ownRecordItems[i].GetPlayerScoreAndMeta(i + 3);
            }
        });
    }

    /// <summary>
    /// timeSpan 0 daily, 1 weekly, 2 all time; isTop the top scores, else those around the
    /// player; isPublic everyone into contentPanelGlobal, else friends into contentPanelFriends.
    /// False when signed out.
    /// </summary>
    public bool LoadCustomLeaderboard(int mode, int timeSpan, bool isTop, bool isPublic)
    {
        if (!LeaderboardService.IsSignedIn)
        {
            return false;
        }
        playerScoreListController.loadingGraphic.gameObject.SetActive(true);
        Transform content = (isPublic ? playerScoreListController.contentPanelGlobal : playerScoreListController.contentPanelFriends).transform;
        foreach (Transform child in content)
        {
            Destroy(child.gameObject);
        }
        LeaderboardService.LoadScores(mode, (TimeScope)timeSpan, !isPublic, !isTop, entries =>
        {
            foreach (LeaderboardEntry entry in entries)
            {
                GameObject row = Instantiate(playerScoreListController.playerCardPrefab);
                row.transform.SetParent(content, false);
                row.GetComponent<PlayerItemController>().ReceiveScoreAndMetaResult(ToCard(entry));
            }
            playerScoreListController.loadingGraphic.gameObject.SetActive(false);
        });
        return true;
    }

    /// <summary>
    /// Gives the signed-in player's all-time card at the mode with its public rank; null when
    /// signed out or without a score there.
    /// </summary>
    public IEnumerator GetPlayerScoreAtMode(int mode, Action<PlayerCard> callback)
    {
        if (!LeaderboardService.IsSignedIn)
        {
            callback(null);
            yield break;
        }
        bool done = false;
        LeaderboardEntry own = null;
        LeaderboardService.LoadScores(mode, TimeScope.AllTime, false, true, entries =>
        {
            own = entries.FirstOrDefault(e => e.isLocalPlayer);
            done = true;
        });
        while (!done)
        {
            yield return null;
        }
        callback(own == null ? null : ToCard(own));
    }

    public void TutorialAchievement()
    {
        LeaderboardService.UnlockAchievement(TutorialAchievementId);
    }

    private PlayerCard ToCard(LeaderboardEntry entry)
    {
        return new PlayerCard(defaultProfileImage, entry.player, entry.score, entry.rank, entry.highBlock, entry.level, entry.tag, entry.isLocalPlayer);
    }
}
