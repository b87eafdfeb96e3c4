using System;
using System.Collections.Generic;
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

    private static readonly Dictionary<Events, List<Action>> handlers = new Dictionary<Events, List<Action>>();

    public static void RegisterAll(object obj)
    {
        for (Type type = obj.GetType(); type != null; type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                foreach (Handler handler in method.GetCustomAttributes(typeof(Handler), false))
                {
                    if (!handlers.ContainsKey(handler.eventType))
                        handlers[handler.eventType] = new List<Action>();
                    handlers[handler.eventType].Add((Action)Delegate.CreateDelegate(typeof(Action), obj, method));
                }
            }
        }
    }

    public static void Invoke(Events eventType)
    {
        List<Action> list;
        if (!handlers.TryGetValue(eventType, out list))
            return;

        list.RemoveAll(IsDead);
        foreach (Action action in list.ToArray())
        {
            if (!IsDead(action))
                action();
        }
    }

    private static bool IsDead(Action action)
    {
        return action.Target is UnityEngine.Object && (UnityEngine.Object)action.Target == null;
    }
}
