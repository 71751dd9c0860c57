/*
 * Signs the local user in to Google Play Games on start, then reports achievements and leaderboard
 * scores through Unity's Social API. Each report runs only while the user is authenticated.
 * Results arrive later in callbacks that write a status text to PlayerPrefs under "SubmitScore" or
 * "Achievement", so each key holds only the latest outcome.
 */
using UnityEngine;
using GooglePlayGames;

public class GameCenter : MonoBehaviour {

	private static System.Action<bool> bs;

	// Use this for initialization
	void Start () {
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		// The sign-in result shares the SubmitScore key, so a later score report overwrites it.
		Social.localUser.Authenticate ((bool success) =>
		                               {
			if (success) {
				string userInfo = "Username: " + Social.localUser.userName +
					"\nUser ID: " + Social.localUser.id +
						"\nIsUnderage: " + Social.localUser.underage;
				PlayerPrefs.SetString("SubmitScore", userInfo);
			}
			else
				PlayerPrefs.SetString("SubmitScore", "Authentication failed");
		});
	}

	public void Achievement(string id, float progress){

		string message = "";
		if(Social.localUser.authenticated)
		{
			// Progress is passed as a percentage from 0 to 100, and the outcome is stored under
			// Achievement.
			Social.ReportProgress(id, progress, (bool success) => {
				if(success)
				{
					message = "Achievement " + id + " reported successfully";
					PlayerPrefs.SetString("Achievement", message);
				}
				else
				{
					message = "Failed to report achievement " + id;
					PlayerPrefs.SetString("Achievement", message);
				}
			});
		}

	}

	public static void AddAchievement(string id, int point){

		string message = "";
		
		// The cast relies on Activate in Start having made PlayGamesPlatform the active Social
		// platform; otherwise it fails.
		if(Social.localUser.authenticated)
		{
			((PlayGamesPlatform)Social.Active).IncrementAchievement(id, point, (bool success) => {
				if(success)
				{
					message = "Achievement " + id + " reported successfully";
				}
				else
				{
					message = "Failed to report achievement " + id;
				}
				PlayerPrefs.SetString("Achievement", message);
			});
		}

	}

	public void SubmitScore(string id, long score){

		string message = "";
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(score, id, (bool success) =>
			   {
				if(success)
				{
					message = "Posted " + score + " on leaderboard " + id;
				}
				else
				{
					message = "Failed to post score on leaderboard " + id;
				}
				PlayerPrefs.SetString("SubmitScore", message);
			});
		}

	}

	public static void ShowAchievement()
	{
		Social.ShowAchievementsUI();
	}

	public static void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

}
