/*
 * Parses the first run of digits in an id; for example, "cp12x34" gives 12. An id with no digits,
 * or a number too large for int, gives null.
 */
using System.Text.RegularExpressions;

namespace SnagitCommonDotNet.Trackerbird
{
    public static class CustomProperties
    {
        public static int? GetFromString(string customPropertyId)
        {
            var intString = Regex.Match(customPropertyId, @"[0-9]+").Value;
            if (int.TryParse(intString, out var intValue))
            {
                return intValue;
            }
            else
            {
                return null;
            }
        }
    }
}
