/*
 * Holds a filter choice with an intensity whose default and allowed range depend on the filter
 * type. Changing CurrentFilterType resets Intensity to that type's default and re-notifies the
 * intensity limits, so a slider bound to them follows the switch.
 */
using Newtonsoft.Json;
using System;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsFilter: EffectSettings
    {
        #region Public Properties

        public FilterType CurrentFilterType
        {
            get => _currentFilterType;

            set
            {
                if (_currentFilterType == value)
                {
                    // Same type: return before the reset, so the user's Intensity survives.
                    return;
                }
                _currentFilterType = value;

                //reset Intensity Value to default for filter type
                switch(CurrentFilterType)
                {
                    // Types without a case, such as Grayscale, keep the current intensity.
                    case FilterType.Soften: _intensity = 3; break;
                    case FilterType.Sharpen: _intensity = 15; break;
                    case FilterType.Opacity: _intensity = 100; break;
                    case FilterType.Monochrome: _intensity = 85; break;
                }

                OnPropertyChanged(nameof(CurrentFilterType));
                OnPropertyChanged(nameof(Intensity));
                OnPropertyChanged(nameof(IntensityMaximum));
                OnPropertyChanged(nameof(IntensityMinimum));
            }
        }

        public int Intensity
        {
            get => _intensity;

            set => SetProperty(ref _intensity, value, nameof(Intensity));
        }

        /// <summary>
        /// Soften uses the range 1 to 11 and every other type 0 to 100; Intensity itself is not
        /// clamped to either.
        /// </summary>
        public int IntensityMaximum => CurrentFilterType == FilterType.Soften? 11 : 100;

        public int IntensityMinimum => CurrentFilterType == FilterType.Soften ? 1 : 0;

        public bool ShowAdvancedFilters
        {
            get => _showAdvancedFilters;

            set => SetProperty(ref _showAdvancedFilters, value, nameof(ShowAdvancedFilters));
        }

        #endregion

        #region Private Fields

        private bool _showAdvancedFilters;
        private FilterType _currentFilterType = FilterType.Grayscale;
        /// <summary>
        /// A new object starts on Grayscale with intensity 3, the Soften default.
        /// </summary>
        private int _intensity = 3;

        #endregion
    }
}
