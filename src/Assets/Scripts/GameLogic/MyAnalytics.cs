/// <summary>
/// Forwards a named custom event to Unity Analytics without parameters.
/// </summary>
public static class MyAnalytics
{
    public static void CustomEvent(string name)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(name);
    }
}
