/// <summary>
/// Returns the first dialog of the requested type among its children, inactive ones included.
/// </summary>
public class DialogSystem : ISSingleton<DialogSystem>
{
    public T GetDialog<T>() where T : Dialog
    {
        return GetComponentInChildren<T>(true);
    }
}
