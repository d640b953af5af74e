// Stand-ins for the ad, achievement and analytics services that the game reports to (not the
// services): each call prints a line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Initialize(string gameId) => Runner.Print("[ads] initialize " + gameId);
		public static void Load(string placementId) => Runner.Print("[ads] load " + placementId);
		public static void Show(string placementId) => Runner.Print("[ads] show " + placementId);

		public static class Banner {
			public static void Show(string placementId) => Runner.Print("[ads] banner show " + placementId);
			public static void Hide() => Runner.Print("[ads] banner hide");
		}
	}
}

namespace UnityEngine {
	public static class Social {
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Runner.Print("[achievement] " + achievementID + " " + progress);
			// The callback always gets true here, while the real Social API passes the platform's
			// result.
			callback(true);
		}
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Runner.Print("[analytics] " + customEventName + " " + string.Join(", ", eventData.Select(e => e.Key + "=" + e.Value)));
	}
}
