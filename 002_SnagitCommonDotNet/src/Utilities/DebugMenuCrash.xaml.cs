using System.Windows.Controls;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Interaction logic for DebugMenuCrash.xaml
    /// </summary>
    public partial class DebugMenuCrash : MenuItem
    {
        /// <summary>
        /// Debug menu item whose commands come from DebugMenuCrashViewModel.
        /// </summary>
        public DebugMenuCrash()
        {
            InitializeComponent();
        }
    }
}
