/// <summary>
/// An ISSingleton with no members of its own.
/// </summary>
public class MyIAPManager : ISSingleton<MyIAPManager>
{
}
