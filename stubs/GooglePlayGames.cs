// Stand-in for Google Play Games (GooglePlayGames): no Play Games service here; each request is printed and its callback told it failed.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool DebugLogEnabled;
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

		public ILocalUser localUser => this;

		public static PlayGamesPlatform Activate() {
			Social.Active = instance;
			Console.WriteLine("Play Games activated");
			return instance;
		}

		public void Authenticate(Action<bool> callback) {
			Console.WriteLine("Play Games sign-in");
			// Answers before returning; real Play Games sign-in finishes later, so callers here
			// get their failure synchronously.
			callback(false);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Console.WriteLine("achievement " + achievementID + " " + progress + "%");
			callback(false);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			Console.WriteLine("score " + score + " to " + board);
			callback(false);
		}

		public void ShowAchievementsUI() => Console.WriteLine("achievements UI");
		public void ShowLeaderboardUI() => Console.WriteLine("leaderboard UI");
		public void SignOut() => Console.WriteLine("Play Games sign-out");
	}
}
