/*
 * Backs a window for editing a list of external program outputs. It exposes the caller's
 * collection of ProgramOutputSettings, one selected entry, and commands to add an entry, remove an
 * entry, and pick an executable for the selected entry. The collection is stored by reference, so
 * every add and remove changes the list the caller passed in.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using OpenFileDialog=System.Windows.Forms.OpenFileDialog;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.ProgramOutput
{
   public class ManageProgramsVm : ViewModelBase
   {
      private ProgramOutputSettings                      m_selectedOutput;
      private ObservableCollection<ProgramOutputSettings> m_programs;
      private RelayCommand                               m_addNewProgramCommand;
      private RelayCommand<ProgramOutputSettings>        m_removeProgramSettingsCommand;
      private RelayCommand                               m_browseForExecutableCommand;

      public ManageProgramsVm(ObservableCollection<ProgramOutputSettings> programs)
      {
         Programs = programs;
      }

      public ProgramOutputSettings SelectedSettings
      {
         get => m_selectedOutput;
         set => SetProperty(ref m_selectedOutput, value);
      }

      public ObservableCollection<ProgramOutputSettings> Programs
      {
         get => m_programs;
         set => SetProperty(ref m_programs, value);
      }

      /// <summary>
      /// Each command is built on first access and then reused, so every binding sees the same
      /// instance.
      /// </summary>
      public RelayCommand AddNewProgramCommand => m_addNewProgramCommand ?? (m_addNewProgramCommand = new RelayCommand(OnAddNewProgram));

      private void OnAddNewProgram()
      {
         // A new entry gets the resource display name plus the ProgramOutputSettings field
         // defaults: image output on and the default macro parameters. Executable stays null until
         // it is browsed for.
         Programs.Add(new ProgramOutputSettings
         {
            DisplayName = Resources.NewProgramOutput
         });
      }

      public RelayCommand<ProgramOutputSettings> RemoveProgramSettingsCommand => m_removeProgramSettingsCommand ??
                                                                                  ( m_removeProgramSettingsCommand = new RelayCommand<ProgramOutputSettings>(OnRemoveProgramOutput) );

      private void OnRemoveProgramOutput(ProgramOutputSettings settingsToRemove)
      {
         // Removing an item that is not in the list returns false and changes nothing.
         Programs.Remove(settingsToRemove);
      }

      public RelayCommand BrowseForExecutableCommand => m_browseForExecutableCommand ??
                                                        ( m_browseForExecutableCommand = new RelayCommand(OnBrowseForExecutable) );

      private void OnBrowseForExecutable()
      {
         OpenFileDialog dialog = new OpenFileDialog();
         // The dialog opens even with nothing selected, but its result is thrown away when
         // SelectedSettings is null. Cancelling leaves Executable as it was.
         if (dialog.ShowDialog() == DialogResult.OK && SelectedSettings != null)
         {
            // Only the first chosen file is kept.
            SelectedSettings.Executable = dialog.FileNames.FirstOrDefault();
         }
      }
   }
}
