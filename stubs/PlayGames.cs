// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform), a sign-in, achievement and
// leaderboard service that can't be reached here: sign-in answers success, and reports are kept
// and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {

		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		readonly List<(string board, long score)> scores = new List<(string, long)>();

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		/// <summary>Makes the platform Social.Active, once for the process.</summary>
		public static void Activate() {
			if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
		}

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			achievements[achievementID] = progress;
			Console.WriteLine("Play Games: achievement " + achievementID + " at " + progress);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			scores.Add((board, score));
			Console.WriteLine("Play Games: score " + score + " on " + board);
			callback(true);
		}

		public void ShowLeaderboardUI(string board) {
			Console.WriteLine("Play Games: leaderboard " + board);
			foreach (var s in scores.Where(s => s.board == board).OrderByDescending(s => s.score))
				Console.WriteLine("  " + s.score);
		}

		public void SignOut() {
			authenticated = false;
			Console.WriteLine("Play Games: signed out");
		}
	}
}
