/*
 * Forwards IDateTime's members to the static DateTime properties of the same names, which give
 * local time.
 */
using System;

namespace SnagitCommonDotNet.Utilities
{
    public class DateTimeWrapper : IDateTime
    {
        public DateTime Now => DateTime.Now;

        public DateTime Today => DateTime.Today;

        public DateTime MinValue => DateTime.MinValue;
    }
}
