// Stand-in for the Unity Ads package (UnityEngine.Advertisements): a plain video ad service. Every
// zone is ready and every video finishes, unless Outcome (the one stand-in setting, for the host or
// a test) says otherwise. No network; not Unity's code.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Stand-in setting: null means no video is ready; otherwise how each video ends.</summary>
        public static ShowResult? Outcome = ShowResult.Finished;

        public static bool IsReady(string placementId) { return Outcome != null; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = Outcome ?? ShowResult.Failed;
            Console.WriteLine("Video ad shows (" + placementId + "): " + result);
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
