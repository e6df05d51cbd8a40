namespace SnagitCommonDotNet.Outputs
{
    using System;
    using System.Globalization;

    using static ObsaDex.DependencyInjection.Dependency;

    using Unity;
    using System.Windows.Data;

    /// <summary>
    /// Converter for going back and forth between something like { 3B829978-EFE4-412B-9906-CA6127E443F3 } and { Camtasia }
    /// </summary>
    [ValueConversion(typeof(string), typeof(OutputViewModel))]
    public class PluginIdToOutputTitleConverter : IValueConverter
    {
        /// <summary>
        /// Resolved once, when the converter is created, so the dependency container must already
        /// be registered before XAML creates this converter.
        /// </summary>
        private readonly IOutputManager _outputManager = DependencyContainer.Resolve<IOutputManager>();

        /// <summary>
        /// Converts PluginId into a corresponding friendly name.
        /// </summary>
        /// <param name="value">PluginId</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameters to the conversion.</param>
        /// <param name="culture">Culture to use.</param>
        /// <returns>The friendly output name if found, else empty string.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string throws InvalidCastException here. A null value passes
            // through to the lookup.
            var pluginId = (string)value;
            return _outputManager.GetOutputTitleById(pluginId);
        }

        /// <summary>
        /// The reverse of Convert.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameters to the conversion.</param>
        /// <param name="culture">Culture to use.</param>
        /// <returns>The OutputViewModel that has the same name as the passed-in value. If no match was found returns {none} OutputViewModel.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var outputViewModel = (OutputViewModel)value;

            // A cleared selection maps back to the None output's id, not to null, so the bound id
            // property is never left empty by this converter.
            if (outputViewModel == null)
            {
                return OutputViewModel.None.OutputId;
            }

            return outputViewModel.OutputId;
        }
    }
}
