/*
 * Finds a T on this object or its children, inactive ones included; when none exists it logs an
 * error tied to the owner and still returns null.
 */
using UnityEngine;

public static class ComponentExtensions
{
    public static T GetRequiredComponentInChildren<T>(this Component component) where T : Component
    {
        T result = component.GetComponentInChildren<T>(true);
        if (result == null)
        {
            Debug.LogError("Required component not found: " + typeof(T).Name, component);
        }

        return result;
    }
}
