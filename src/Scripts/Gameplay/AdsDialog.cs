/*
 * A dialog offering a rewarded video ad: watching shows the video, a finished view raises
 * OnAdsShowed, and the dialog hides whatever the result.
 */
using UnityEngine.Advertisements;

public class AdsDialog : Dialog
{
    private const string placement = "rewardedVideo";

    public bool IsAdsReady()
    {
        return Advertisement.IsReady(placement);
    }

    public void OnWatchClicked()
    {
        Advertisement.Show(placement, new ShowOptions { resultCallback = OnAdsResult });
    }

    private void OnAdsResult(ShowResult result)
    {
        // Skipped or failed views raise no event but still hide the dialog.
        if (result == ShowResult.Finished)
            Messenger.Invoke(Events.OnAdsShowed);
        Hide();
    }
}
