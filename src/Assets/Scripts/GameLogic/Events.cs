/// <summary>
/// Names the events that Messenger handlers are registered for and that Invoke raises.
/// </summary>
public enum Events
{
    OnAdsShowed,
    OnPlayerDied,
    OnLevelEnded,
    OnCoinCollected,
    OnEnemyDied,
    OnUIUpdated,
    OnSettingsUpdated
}
