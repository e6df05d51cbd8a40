/*
 * Serializable colour holder with int channels, converted to a WPF Color by ToColor. Alpha
 * defaults to opaque 255, and the Color constructor copies only red, green and blue.
 */
using System;
using System.Windows.Media;

namespace SnagitCommonDotNet
{
    [Serializable]
    public class InteropColor
    {
        public InteropColor()
        {
        }

        public InteropColor(Color color)
            : this(color.R, color.G, color.B)
        {
        }

        public InteropColor(int r, int g, int b)
        {
            Red = r;
            Green = g;
            Blue = b;
        }

        public Color ToColor()
        {
            // Each channel is cast to byte, so only values in 0–255 keep their meaning.
            return new Color
            {
                R = (byte)Red,
                G = (byte)Green,
                B = (byte)Blue,
                A = (byte)Alpha
            };
        }

        public int Alpha { get; set; } = 255;
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
    }
}
