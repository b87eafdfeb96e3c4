/*
 * Shows a rewarded-ad chest that opens adsPanel when touched and disappears after each OnAdsShowed
 * event. A looping DOTween check every updateTime seconds shows it only while isReady is set and
 * the panel reports an ad ready, and hides it otherwise. Activate and Deactivate switch the
 * visuals and the trigger collider together. The remote setting RewardedVideoReloadTime can
 * override reloadTime.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

[RequireComponent(typeof (Collider2D))]
public class AdsChest : MonoBehaviour
{
    [SerializeField] private float reloadTime = 60;

    private float updateTime = 5;

    [SerializeField] private AdsDialog adsPanel;
    [SerializeField] private Transform content;
    [SerializeField] private ParticleSystem coinsParticlePfb;

    private Collider2D collider;

    private bool isReady;
    private bool isActive;


    void Awake()
    {
        Messenger.RegisterAll(this);

        collider = GetComponent<Collider2D>();

        RemoteSettings.Updated += HandleRemoteUpdate;
        // Runs once right away so already-fetched values apply before the first Updated event; the
        // current value is the fallback when the key is absent.
        HandleRemoteUpdate();
    }

    private void HandleRemoteUpdate()
    {
        reloadTime = RemoteSettings.GetFloat("RewardedVideoReloadTime", reloadTime);
    }

    private void Start()
    {
        content.localScale = new Vector3(1, 1.05f, 1);
        DOTween.Sequence().Append(content.DOScale(new Vector3(1.05f, 0.95f, 1f), 0.25f).SetEase(Ease.InOutQuad))
            .Append(content.DOScale(new Vector3(1, 1.05f, 1f), 0.25f).SetEase(Ease.InOutQuad)).SetLoops(-1);

        DOTween.Sequence()
            .AppendCallback(() =>
            {
                // isReady starts false and is only set by the delay in OnAdsShown, so the chest
                // first appears after an ad has been shown.
                if (isReady && adsPanel.IsAdsReady())
                {
                    if (!isActive) Activate();
                }
                else
                {
                    if (isActive) Deactivate();
                }
            })
            .AppendInterval(updateTime).SetLoops(-1);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        adsPanel.Show();
    }

    [Messenger.Handler(Events.OnAdsShowed)]
    public void OnAdsShown()
    {
        Instantiate(coinsParticlePfb, content.position, Quaternion.identity, Root.transform);
        // With reloadTime 60 and updateTime 5, the chest reappears 60 to 65 seconds after the ad,
        // at the next poll.
        DOTween.Sequence()
            .AppendInterval(reloadTime)
            .AppendCallback(() => { isReady = true; });
        isReady = false;
        Deactivate();
    }

    public void Activate()
    {
        isActive = true;
        content.gameObject.SetActive(true);
        collider.enabled = true;
    }

    public void Deactivate()
    {
        isActive = false;
        content.gameObject.SetActive(false);
        collider.enabled = false;
    }
}
