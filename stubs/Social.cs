// Stand-in for the Unity engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): it
// hands each call to the active platform, which Google Play Games' stand-in provides.
using System;

namespace UnityEngine {

	public static class Social {

		public static SocialPlatforms.ISocialPlatform Active { get; set; }

		public static SocialPlatforms.ILocalUser localUser => Active.localUser;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
			Active.ReportProgress(achievementID, progress, callback);

		public static void ReportScore(long score, string board, Action<bool> callback) =>
			Active.ReportScore(score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {

	// personajeAI imports this namespace and calls nothing in it.
	static class GameCenterPlatform { }
}
