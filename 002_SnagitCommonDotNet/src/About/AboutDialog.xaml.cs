/*
 * Window whose markup InitializeComponent loads; callers supply its DataContext.
 */
using System.Windows;

namespace SnagitCommonDotNet.About
{
	public partial class AboutDialog : Window
	{
		public AboutDialog()
		{
			InitializeComponent();
		}
	}
}
