// Stand-in for the Unity interception library's utilities: only the extension this project calls.
using System;
using System.Collections.Generic;

namespace Unity.Interception.Utilities
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each item in order.
        /// </summary>
        public static void ForEach<T>( this IEnumerable<T> sequence, Action<T> action )
        {
            foreach( var item in sequence )
            {
                action( item );
            }
        }
    }
}
