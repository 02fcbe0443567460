using System;
using System.Collections.Generic;

public static class CollectionExtensions
{
    public static void ForEach<T>(IEnumerable<T> items, Action<T> action)
    {
        foreach (T item in items)
        {
            action(item);
        }
    }

    public static void a<T>(IEnumerable<T> items, Action<T> action)
    {
        ForEach(items, action);
    }
}
