/// <summary>
/// The kinds of item an IItem reports through its type property.
/// </summary>
public enum ItemType
{
    Shield,
    Throwable,
    Mine,
    Bomb
}
