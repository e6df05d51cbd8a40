/*
 * Returns the element at an index, or the last element (or default) when the index is past the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SnagitCommonDotNet.ExtensionMethods;

public static class LinqExtensions
{
    public static T ElementAtOrLastOrDefault<T>(this IEnumerable<T> source, int index)
    {
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }

        return index < source?.Count() ? source.ElementAt(index) : source.LastOrDefault();
    }
}
