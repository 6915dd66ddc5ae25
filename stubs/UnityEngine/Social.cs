// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms, the sign-in and achievements service.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		string userName { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		// Signs in as the user named by the setting SOCIAL_USER; fails when it is unset or empty.
		class LocalUser : ILocalUser
		{
			public string id { get; private set; } = "0";
			public string userName { get; private set; } = "Uninitialized";
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				string strUser = Environment.GetEnvironmentVariable("SOCIAL_USER");
				authenticated = !string.IsNullOrEmpty(strUser);
				if (authenticated)
				{
					id = strUser;
					userName = strUser;
				}
				if (callback != null)
					callback(authenticated);
			}
		}

		static readonly LocalUser s_LocalUser = new LocalUser();
		static readonly Dictionary<string, double> s_Achievements = new Dictionary<string, double>();

		public static ILocalUser localUser { get { return s_LocalUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool bDone = s_LocalUser.authenticated;
			if (bDone)
			{
				s_Achievements[achievementID] = progress;
				Console.WriteLine("Achievement " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
			}
			if (callback != null)
				callback(bDone);
		}

		public static void ShowAchievementsUI()
		{
			// The recorded progress is printed to the console, where Unity opens the platform's
			// achievements screen.
			Console.WriteLine("Achievements:");
			foreach (KeyValuePair<string, double> pair in s_Achievements)
				Console.WriteLine("  " + pair.Key + " " + pair.Value.ToString(CultureInfo.InvariantCulture));
		}
	}
}
