// Stand-in for the Unity Ads service (UnityEngine.Advertisements): not the service. No ad network is
// here, so Show answers ShowResult.Failed at once.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		public static void Initialize (string gameId) {
		}

		public static void Show (string placementId, ShowOptions options) {
			options.resultCallback (ShowResult.Failed);
		}
	}
}
