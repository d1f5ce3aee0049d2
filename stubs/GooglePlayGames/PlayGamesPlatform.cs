// Stand-in for the Google Play Games plugin (sign-in and leaderboards): a local player signs in
// at once, and each board keeps its best score in memory.
using System;
using System.Collections.Generic;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public LocalUser localUser { get; } = new LocalUser();
		readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (localUser.authenticated && (!boards.TryGetValue(board, out long best) || score > best)) boards[board] = score;
			callback(localUser.authenticated);
		}

		public void ShowLeaderboardUI() {
			Console.WriteLine("leaderboards:");
			foreach (var board in boards) Console.WriteLine("  " + board.Key + ": " + board.Value);
		}
	}

	public class LocalUser {
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			Console.WriteLine("signed in to Play Games");
			callback(true);
		}
	}
}
