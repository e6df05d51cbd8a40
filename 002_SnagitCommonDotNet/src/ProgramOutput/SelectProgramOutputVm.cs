/*
 * View model behind the program picker dialog. ProgramOutputManager fills ShareType, Programs and
 * SelectedSettings before showing the window, and the window binds to them. Its command opens the
 * manage-programs dialog through the same manager, then rebuilds the list for the current share
 * type and tries to keep the user's choice.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;
using SnagitCommonDotNet.Outputs;

namespace SnagitCommonDotNet.ProgramOutput
{
   internal class SelectProgramOutputVm : ViewModelBase
   {
      private readonly ProgramOutputManager m_ProgramOutputManager;
      private readonly Window m_Window;

      private DocumentShareType m_ShareType;
      private ObservableCollection<ProgramOutputSettings> m_Programs;
      private ProgramOutputSettings m_SelectedSettings;

      private RelayCommand m_ShowManageProgramsCommand;
      
      public SelectProgramOutputVm(Window window, ProgramOutputManager programOutputManager)
      {
         m_Window = window;
         m_ProgramOutputManager = programOutputManager;
      }

      public DocumentShareType ShareType
      {
         get => m_ShareType;
         set => SetProperty(ref m_ShareType, value);
      }

      public ObservableCollection<ProgramOutputSettings> Programs
      {
         get => m_Programs;
         set => SetProperty(ref m_Programs, value);
      }

      public ProgramOutputSettings SelectedSettings
      {
         get => m_SelectedSettings;
         set => SetProperty(ref m_SelectedSettings, value);
      }

      public RelayCommand ShowManageProgramsDialog
      {
         get
         {
            // Built on first access and reused, so every binding sees the same command instance.
            return m_ShowManageProgramsCommand ?? (m_ShowManageProgramsCommand =
                      new RelayCommand(ShowManageProgramsImplementation));
         }
      }

      /// <summary>
      /// Use to show the manage program dialog
      /// </summary>
      private void ShowManageProgramsImplementation()
      {
         // Reloads the settings, shows the modal dialog, and saves on OK or reloads on cancel, so
         // the manager's list may be replaced here.
         m_ProgramOutputManager.ShowManagePrograms();
         // Captured before Programs is replaced, because the new list is built from reloaded
         // settings and may not contain the old object.
         ProgramOutputSettings selectedSettings = SelectedSettings;
         // ShareType picks the filter. For example, the video share type keeps only entries marked
         // as video output.
         Programs = m_ProgramOutputManager.GetProgramsForShareType(ShareType);
         // Try select the previously selected item. 
         // If it's no longer applicable to selected share type, choose the first item in the list.
         SelectedSettings = Programs.FirstOrDefault(item => item.IsConsistent(selectedSettings)) 
            ?? Programs.FirstOrDefault();
      }
   }
}
