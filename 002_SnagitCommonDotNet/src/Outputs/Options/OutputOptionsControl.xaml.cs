using System.Windows;
using System.Windows.Controls;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Outputs.Options
{
	/// <summary>
	/// Interaction logic for OutputOptionsControl.xaml
	/// </summary>
	public partial class OutputOptionsControl : UserControl
	{
		public OutputOptionsControl()
		{
			// DataContext is set before InitializeComponent so bindings resolve on the first load.
			DataContext = DependencyContainer.Resolve<IOutputManager>().ViewModel;
			InitializeComponent();

			IsVisibleChanged += OutputOptionsVisibleChanged;
		}

		// One time for when the options window is opened
		private void OutputOptionsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{	
			// No need for this to happen more than once
			IsVisibleChanged -= OutputOptionsVisibleChanged;

			// The cast throws if the DataContext is anything other than an OutputsViewModel.
			OutputsViewModel viewModel = (OutputsViewModel)DataContext;
			
			// Check for updates whenever the outputs options show up for the first time
			if (viewModel.CheckForOutputUpdates.CanExecute(null))
			{
				// The update check runs only once per control instance because the handler
				// unsubscribes above.
				viewModel.CheckForOutputUpdates.Execute(null);
			}
		}
	}
}
