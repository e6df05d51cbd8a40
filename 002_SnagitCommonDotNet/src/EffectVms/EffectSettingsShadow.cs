/*
 * Holds shadow effect settings (size, color and direction) as notifying properties, with a Clone
 * that gives the copy its own color object.
 */
using System;
using WPFCommonControls;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsShadow : EffectSettings
    {
        private int size = 15;
        private InteropColor color = new InteropColor();
        private Direction direction = Direction.SouthEast;

        public override EffectSettings Clone()
        {
            var retVal = (EffectSettingsShadow)MemberwiseClone();
            // MemberwiseClone leaves both objects sharing the color reference, so a new
            // InteropColor is built from the source's channels and alpha.
            retVal.Color = new InteropColor(Color.Red, Color.Green, Color.Blue) { Alpha = Color.Alpha };
            return retVal;
        }

        public int Size { get => size; set => SetProperty(ref size, value); }
        public InteropColor Color { get => color; set => SetProperty(ref color, value); }
        public Direction Direction { get => direction; set => SetProperty(ref direction, value); }
    }
}
