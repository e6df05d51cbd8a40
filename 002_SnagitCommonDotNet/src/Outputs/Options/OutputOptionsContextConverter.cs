/*
 * Picks what an output's options area binds to: the output's Options view model when it has one,
 * or else the output view model itself.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs.Options
{
	[ValueConversion(typeof(OutputViewModel), typeof(WPFCommonViewModel.ViewModel.ViewModelBase))]
	internal class OutputOptionsContextConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			OutputViewModel outputViewModel = value as OutputViewModel;

			if (outputViewModel != null)
			{
				if (outputViewModel.Options != null)
				{
					return outputViewModel.Options;
				}

				return outputViewModel;
			}

			// Any value that is not an OutputViewModel, including null, gives null.
			return null;
		}

		/// <summary>
		/// The conversion is one-way only; converting back always throws.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
