/*
 * Holds five colour adjustment values as bindable doubles, each setter raising change notification
 * through SetProperty. No ranges are enforced here, so any double is stored as given.
 */
using Newtonsoft.Json;
using SnagitCommonDotNetRes;
using System;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsColorAdjustment: EffectSettings
    {

        public double Brightness
        {
            get => _brightness;

            set => SetProperty(ref _brightness, value, nameof(Brightness));
        }

        public double Contrast
        {
            get => _contrast;

            set => SetProperty(ref _contrast, value, nameof(Contrast));
        }

        public double Hue
        {
            get => _hue;

            set => SetProperty(ref _hue, value, nameof(Hue));
        }

        public double Saturation
        {
            get => _saturation;

            set => SetProperty(ref _saturation, value, nameof(Saturation));
        }

        public double Gamma
        {
            get => _gamma;

            set => SetProperty(ref _gamma, value, nameof(Gamma));
        }

        #region Private Fields

        private double _brightness;
        private double _contrast;
        private double _hue;
        private double _saturation;
        /// <summary>
        /// Gamma starts at 1, while brightness, contrast, hue and saturation start at 0.
        /// </summary>
        private double _gamma = 1d;

        #endregion
    }
}
