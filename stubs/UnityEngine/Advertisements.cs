// A stand-in for the Unity engine's ads: there is no ad network here, so no ad is ready and none is
// shown. Only a test may make one ready and choose the result that Show hands on.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {

        public static bool testReady;
        public static ShowResult testResult;

        public static bool IsReady(string placementId) {
            return testReady;
        }

        public static void Show(string placementId, ShowOptions options) {
            options.resultCallback(testResult);
        }
    }
}
