/*
 * Code-behind for the program picker window. ProgramOutputManager sets its view model and shows
 * it.
 */
using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.ProgramOutput
{
   public partial class SelectProgramOutputWindow : CommonWindow
   {
      public SelectProgramOutputWindow()
      {
         InitializeComponent();
      }
   }
}
