using UnityEngine;

/// <summary>
/// Achievements and leaderboards through the Social API. Nothing is sent or shown until the player
/// has signed in.
/// </summary>
public static class PlayServicesManager
{
	public const string ACHIEVEMENT_ALL_GUNS = "ACHIEVEMENT_ID_ALL_GUNS";

	private static bool isSignedIn()
	{
		return Social.localUser.authenticated;
	}

	public static void UnlockAchievement(string id)
	{
		if (!isSignedIn())
		{
			return;
		}
		Social.ReportProgress(id, 100.0, (bool success) => {
			Debug.Log("Achievement " + id + " unlocked: " + success);
		});
	}

	public static void SubmitScore(long score, string leaderboardId)
	{
		if (!isSignedIn())
		{
			return;
		}
		Social.ReportScore(score, leaderboardId, (bool success) => {
			Debug.Log("Score " + score + " submitted to " + leaderboardId + ": " + success);
		});
	}

	public static void ShowLeaderboard()
	{
		if (isSignedIn())
		{
			Social.ShowLeaderboardUI();
		}
	}

	public static void ShowAchievement()
	{
		if (isSignedIn())
		{
			Social.ShowAchievementsUI();
		}
	}

	/// <summary>
	/// Gun 1 is free, so all guns means guns 2 to 8.
	/// </summary>
	public static void AllGunsUnlockedAchievementCheck()
	{
		for (int id = 2; id <= STATCONSTANTS.TOTAL_GUNS; id++)
		{
			if (!PreferenceManager.getIsGunUnLocked(id))
			{
				return;
			}
		}
		UnlockAchievement(ACHIEVEMENT_ALL_GUNS);
	}
}
