// Stand-ins for UnityEngine.Social and UnityEngine.SocialPlatforms: no game service is signed in here, so the
// local user has no achievements and no leaderboard is shown.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
	}

	public interface IAchievement
	{
		string id { get; set; }

		bool completed { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
		}

		static readonly ILocalUser _localUser = new LocalUser();

		public static ILocalUser localUser
		{
			get { return _localUser; }
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new IAchievement[0]);
		}

		public static void ShowLeaderboardUI()
		{
		}
	}
}
