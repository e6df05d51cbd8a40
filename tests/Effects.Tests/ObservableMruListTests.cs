/*
 * Tests ObservableMruList as a most-recently-used list. Add inserts an item or moves it to the
 * front and trims the list past the maximum, the constructor applies the same cap to an initial
 * sequence, and an optional comparer decides which items are equal for Add, Contains and Remove.
 */
using System;
using SnagitCommonDotNet.Controls;
using Xunit;

namespace Effects.Tests
{
    public class ObservableMruListTests
    {
        [Fact]
        public void AddPutsTheItemFirstAndDropsTheOldestOverTheMaximum()
        {
            // With a cap of 3, adding a, b and c gives c, b, a. Adding a again moves it to the
            // front (a, c, b), and then d pushes out b, the oldest, leaving d, a, c.
            var list = new ObservableMruList<string>(3);
            foreach (var font in new[] { "a", "b", "c", "a", "d" })
            {
                list.Add(font);
            }
            Assert.Equal(new[] { "d", "a", "c" }, list);
            // The initial sequence keeps its order and is cut to its first two items.
            Assert.Equal(new[] { "x", "y" }, new ObservableMruList<string>(new[] { "x", "y", "z" }, 2));
        }

        [Fact]
        public void TheComparerDecidesWhichItemsAreTheSame()
        {
            var list = new ObservableMruList<string>(new[] { "Arial", "Verdana" }, 0, StringComparer.OrdinalIgnoreCase);
            // Adding VERDANA moves the matching entry to the front, but the entry keeps its stored
            // spelling.
            list.Add("VERDANA");
            Assert.Equal(new[] { "Verdana", "Arial" }, list);
            Assert.True(list.Contains("arial"));
            Assert.True(list.Remove("ARIAL"));
            Assert.Equal(new[] { "Verdana" }, list);
        }
    }
}
