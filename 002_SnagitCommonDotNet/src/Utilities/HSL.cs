/*
 * Mutable value type with three double fields; assignment copies all three.
 */
using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
    public struct HSL
    {
        public double H;
        public double S;
        public double L;
    }
}
