/// <summary>
/// The two states an Enemy holds through SetState.
/// </summary>
public enum EnemyState
{
    Passive,
    Active
}
