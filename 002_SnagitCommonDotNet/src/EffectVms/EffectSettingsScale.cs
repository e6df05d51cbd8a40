/*
 * Holds the settings of a scale effect as notifying properties: a scale type, a fixed target width
 * and height, and width and height percentages that can be kept equal. The two percentage setters
 * mirror each other while KeepAspectRatio is true. The target size is not tied to that flag.
 */
using System;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsScale : EffectSettings
    {
        private bool keepAspectRatio = true;
        private int targetWidth = 320;
        private int targetHeight = 200;
        private int scalePercentageWidth = 100;
        private int scalePercentageHeight = 100;
        private ScaleType effectScaleType;

        public ScaleType EffectScaleType { get => effectScaleType; set => SetProperty(ref effectScaleType, value); }

        /// <summary>
        /// Keep the ScalePercentageWidth and ScalePercentageHeight in lockstep, equivalent
        /// to height being value.
        /// </summary>
        public bool KeepAspectRatio { get => keepAspectRatio; set => SetProperty(ref keepAspectRatio, value); }

        /// <summary>
        /// Set scale by target width and height.
        /// </summary>
        public int TargetWidth { get => targetWidth; set => SetProperty(ref targetWidth, value); }
        public int TargetHeight { get => targetHeight; set => SetProperty(ref targetHeight, value); }

        /// <summary>
        /// Set scale by a percentage of the current width and height.
        /// </summary>
        public int ScalePercentageWidth
        {
            get { return scalePercentageWidth; }
            set
            {
                // The height is copied only when SetProperty reports a change and KeepAspectRatio
                // is on; for example, setting 50 makes both values 50. The backing field is
                // written directly, so the height setter does not run again and no loop starts.
                if (SetProperty(ref scalePercentageWidth, value) && KeepAspectRatio)
                {
                    scalePercentageHeight = ScalePercentageWidth;
                    OnPropertyChanged(nameof(ScalePercentageHeight));
                }
            }
        }
        public int ScalePercentageHeight
        {
            get { return scalePercentageHeight; }
            set
            {
                // This mirrors the width setter: writing the field directly and raising the
                // notification by hand avoids recursing into ScalePercentageWidth.
                if (SetProperty(ref scalePercentageHeight, value) && KeepAspectRatio)
                {
                    scalePercentageWidth = ScalePercentageHeight;
                    OnPropertyChanged(nameof(ScalePercentageWidth));
                }
            }
        }
    }
}
