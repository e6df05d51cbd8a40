using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.ProgramOutput
{
   /// <summary>
   /// Interaction logic for ManageProgramsWindow.xaml
   /// </summary>
   public partial class ManageProgramsWindow : CommonWindow
   {
      /// <summary>
      /// All behavior comes from the XAML and its bound view model.
      /// </summary>
      public ManageProgramsWindow()
      {
         InitializeComponent();
      }
   }
}
