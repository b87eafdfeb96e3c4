/*
 * Objects mark instance methods with Handler and then call RegisterAll. Invoke calls every method
 * registered for an event with no arguments, in registration order, from one static list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public static class Messenger
{
    [AttributeUsage(AttributeTargets.Method)]
    public class Handler : Attribute
    {
        public readonly Events eventType;

        public Handler(Events eventType)
        {
            this.eventType = eventType;
        }
    }

    private static readonly List<(Events eventType, object target, MethodInfo method)> handlers = new List<(Events, object, MethodInfo)>();

    public static void RegisterAll(object obj)
    {
        // Each class in the hierarchy is scanned for its own methods, so inherited private
        // handlers are found too; registering an object twice doubles its calls.
        for (Type type = obj.GetType(); type != null; type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                foreach (Handler handler in method.GetCustomAttributes<Handler>())
                    handlers.Add((handler.eventType, obj, method));
            }
        }
    }

    public static void Invoke(Events eventType)
    {
        // Destroyed Unity targets are pruned here, because a destroyed object compares equal to
        // null.
        handlers.RemoveAll(h => h.target is UnityEngine.Object o && o == null);
        // This is a snapshot, so handlers may register others while the loop runs.
        foreach (var handler in handlers.Where(h => h.eventType == eventType).ToList())
        {
            if (!(handler.target is UnityEngine.Object o && o == null))
                handler.method.Invoke(handler.target, null);
        }
    }
}
