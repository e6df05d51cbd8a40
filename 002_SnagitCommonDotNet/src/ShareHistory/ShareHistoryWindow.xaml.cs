using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.ShareHistory
{
    /// <summary>
    /// Lists the shares of the given view model; a click on a column header sorts by that column.
    /// </summary>
    public partial class ShareHistoryWindow : CommonWindow
    {
        private readonly ShareHistoryVm m_viewModel;

        public ShareHistoryWindow(ShareHistoryVm viewModel)
        {
            InitializeComponent();
            m_viewModel = viewModel;
            DataContext = viewModel;
        }

        private void OnHeaderClicked(object sender, RoutedEventArgs e)
        {
            // The thumbnail and button columns carry no sorting type.
            if ((e.OriginalSource as GridViewColumnHeader)?.Tag is SortingType sortingType)
            {
                m_viewModel.CurrentSortingType = sortingType;
            }
        }
    }
}
