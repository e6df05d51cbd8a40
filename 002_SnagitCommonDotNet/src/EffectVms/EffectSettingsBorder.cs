/*
 * Settings for the border effect: three colors, a width, a shadow width and two flags, each change
 * raised through SetProperty. Clone gives the copy its own color objects, so editing the copy's
 * colors leaves the original's unchanged.
 */
using System;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsBorder : EffectSettings
    {
        /// <summary>
        /// All three colors must be non-null here. Each is rebuilt from its red, green and blue
        /// through the constructor, and Alpha is copied through the initializer. The numbers and
        /// flags are already copied by MemberwiseClone.
        /// </summary>
        public override EffectSettings Clone()
        {
            EffectSettingsBorder settings = (EffectSettingsBorder)this.MemberwiseClone();

            settings.MainColor = new InteropColor(this.MainColor.Red, this.MainColor.Green, this.MainColor.Blue) { Alpha = this.MainColor.Alpha };

            settings.HighlightColor = new InteropColor(this.HighlightColor.Red, this.HighlightColor.Green, this.HighlightColor.Blue) { Alpha = this.HighlightColor.Alpha };

            settings.ShadowColor = new InteropColor(this.ShadowColor.Red, this.ShadowColor.Green, this.ShadowColor.Blue) { Alpha = this.ShadowColor.Alpha };

            return settings;
        }

        /// <summary>
        /// Defaults to true, so a new border enlarges the image unless this is turned off.
        /// </summary>
        private bool increaseImageSize = true;
        public bool IncreaseImageSize
        {
            get => this.increaseImageSize;
            set => this.SetProperty(ref this.increaseImageSize, value);
        }

        private bool is3DBorder;
        public bool Is3DBorder
        {
            get => this.is3DBorder;
            set => this.SetProperty(ref this.is3DBorder, value);
        }

        /// <summary>
        /// Default colors are gray 192, highlight white 255 and shadow gray 128 on each channel.
        /// Alpha is not set, so it keeps InteropColor's default.
        /// </summary>
        private InteropColor mainColor = new InteropColor { Red = 192, Green = 192, Blue = 192 };
        public InteropColor MainColor
        {
            get => this.mainColor;
            set => this.SetProperty(ref this.mainColor, value);
        }

        private InteropColor highlightColor = new InteropColor { Red = 255, Green = 255, Blue = 255 };
        public InteropColor HighlightColor
        {
            get => this.highlightColor;
            set => this.SetProperty(ref this.highlightColor, value);
        }

        private InteropColor shadowColor = new InteropColor { Red = 128, Green = 128, Blue = 128 };
        public InteropColor ShadowColor
        {
            get => this.shadowColor;
            set => this.SetProperty(ref this.shadowColor, value);
        }

        /// <summary>
        /// Defaults to a width of 8 and a shadow width of 0.
        /// </summary>
        private double width = 8;
        public double Width
        {
            get => this.width;
            set => this.SetProperty(ref this.width, value);
        }

        private double shadowWidth = 0;
        public double ShadowWidth
        {
            get => this.shadowWidth;
            set => this.SetProperty(ref this.shadowWidth, value);
        }
    }
}
