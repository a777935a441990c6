// Stand-in for the Google Play Games plug-in, a sign-in and leaderboard service: the sign-in
// succeeds unless a test refuses it, and each leaderboard keeps its best score in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		private static PlayGamesPlatform instance;
		private readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		public static bool DebugLogEnabled { get; set; }

		/// <summary>Set by a test alone: the next sign-ins are refused.</summary>
		public static bool RefuseSignIn { get; set; }

		public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }
		public string userName => authenticated ? "Player" : "";

		public void Authenticate(Action<bool> callback, bool silent)
		{
			authenticated = !RefuseSignIn;
			callback(authenticated);
		}

		public void ShowLeaderboardUI() => Debug.Log("Leaderboard: " + string.Join(", ", boards.Select(board => board.Key + " " + board.Value)));

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated) boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
			callback(authenticated);
		}
	}
}
