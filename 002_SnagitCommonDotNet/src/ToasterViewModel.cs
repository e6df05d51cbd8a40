/*
 * Plain data for one toast, bound by ToasterPopup; its size constants also drive the popup's
 * placement. Properties raise no change notifications, so DotNetToaster builds a fresh instance
 * for each toast.
 */
using System.Windows.Media.Imaging;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet;

public class ToasterViewModel
{
    public const double ToasterHeight = 100;
    public const double ToasterWidth = 400;
    public string Title { get; set; }
    public string Body { get; set; }
    public BitmapSource Icon { get; set; }
    public bool CanViewOutput { get; set; }
    public bool CanGetLink { get; set; }
    public RelayCommand ViewOutputCommand { get; set; }
    public RelayCommand GetLinkCommand { get; set; }
}
