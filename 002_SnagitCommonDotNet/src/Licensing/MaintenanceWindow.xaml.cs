using System.Windows;
using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Shows the maintenance ID and expiry date of the licence data set as DataContext.
    /// </summary>
    public partial class MaintenanceWindow : CommonWindow
    {
        public MaintenanceWindow()
        {
            InitializeComponent();
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
