// Stand-in for the Google Play Games plugin: a local social platform that signs in the local
// player and keeps each leaderboard's scores and each achievement's progress in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {

		public static bool DebugLogEnabled;
		static PlayGamesPlatform instance;

		LocalPlayer player = new LocalPlayer();
		Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static PlayGamesPlatform Activate(){
			if(instance == null)
				instance = new PlayGamesPlatform();
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser { get { return player; } }

		// stored only for a signed-in player
		public void ReportScore(long score, string board, Action<bool> callback){
			if(player.authenticated){
				if(!scores.ContainsKey(board))
					scores[board] = new List<long>();
				scores[board].Add(score);
			}
			callback(player.authenticated);
		}

		public void ReportProgress(string achievement, double progress, Action<bool> callback){
			if(player.authenticated)
				achievements[achievement] = progress;
			callback(player.authenticated);
		}

		public void IncrementAchievement(string achievement, int steps, Action<bool> callback){
			double progress;
			achievements.TryGetValue(achievement, out progress);
			ReportProgress(achievement, progress + steps, callback);
		}

		public void ShowLeaderboardUI(){
			Console.WriteLine("leaderboard:" + (scores.Count == 0 ? " no scores" : ""));
			foreach(KeyValuePair<string, List<long>> board in scores)
				Console.WriteLine("  " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
		}

		public void ShowAchievementsUI(){
			Console.WriteLine("achievements:" + (achievements.Count == 0 ? " none" : ""));
			foreach(KeyValuePair<string, double> a in achievements)
				Console.WriteLine("  " + a.Key + ": " + a.Value);
		}

		class LocalPlayer : ILocalUser {

			public bool authenticated { get; private set; }
			public string userName { get { return Environment.UserName; } }
			public string id { get { return "local"; } }
			public bool underage { get { return false; } }

			public void Authenticate(Action<bool> callback){
				authenticated = true;
				callback(true);
			}
		}
	}
}
