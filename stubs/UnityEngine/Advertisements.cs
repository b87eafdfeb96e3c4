// Stand-in for the ads service (UnityEngine.Advertisements): an ad is always ready, and a shown video plays to its end.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions
{
    public Action<ShowResult> resultCallback;
}

// The ad service: an ad is always ready, and a shown video plays to its end.
public static class Advertisement
{
    public static bool IsReady(string placementId) => true;
    public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback?.Invoke(ShowResult.Finished);
}
