/*
 * Runs the action on every item in enumeration order; an exception from the action stops the loop.
 */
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
}
