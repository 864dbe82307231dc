// Stand-in for the Unity engine's social platform (UnityEngine.Social, UnityEngine.SocialPlatforms).
// There is no sign-in service here: authentication, score reports and score loads all refuse.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		bool underage { get; }
	}

	public interface IScore
	{
		long value { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class RefusedUser : ILocalUser
		{
			public string userName { get { return ""; } }
			public string id { get { return ""; } }
			public bool authenticated { get { return false; } }
			public bool underage { get { return false; } }
			/// <summary>
			/// Authenticate always reports false here, while Unity's built-in local platform, used
			/// when no other platform is set, reports success.
			/// </summary>
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		class EmptyBoard : ILeaderboard
		{
			public string id { get; set; }
			public IScore[] scores { get { return new IScore[0]; } }
			public void LoadScores(Action<bool> callback) { callback(false); }
		}

		public static ILocalUser localUser { get; } = new RefusedUser();
		public static ILeaderboard CreateLeaderboard() { return new EmptyBoard(); }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social.ReportScore refused: no sign-in service (" + board + ", " + score + ")");
			callback(false);
		}
	}
}
