/*
 * Supplies Now, Today and MinValue through an interface rather than through static DateTime
 * members.
 */
using System;

namespace SnagitCommonDotNet.Utilities
{
    public interface IDateTime
    {
        DateTime Now { get; }

        DateTime Today { get; }

        DateTime MinValue { get; }
    }
}
