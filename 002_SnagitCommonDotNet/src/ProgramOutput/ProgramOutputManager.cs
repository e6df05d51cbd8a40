using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.ViewModel;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.ProgramOutput
{
   /// <summary>
   /// Holds the list of outside programs a capture can be sent to. The list is persisted through
   /// the serializer and guarded by a named system mutex, so several processes or threads can share
   /// it.
   /// </summary>
   public class ProgramOutputManager : ViewModelBase
   {
      private readonly IProgramOutputManagerController m_Controller;
      /// <summary>
      /// This only bounds the wait on reads. Saves use a zero wait, so a save is skipped when
      /// another holder owns the mutex.
      /// </summary>
      private const int ProgramSettingsMutexWaitTimeInSec = 5;

      private readonly IParentWindowWrapper m_ParentWindowWrapper;
      private readonly ISettingsSerializer<List<ProgramOutputSettings>> m_ProgramOutputSettingsSerializer;

      private ObservableCollection<ProgramOutputSettings> m_ProgramOutputSettings;

      /// <summary>
      /// We create an instance of a ProgramOutputManager that is initialized with a default set of programs
      /// </summary>
      public ProgramOutputManager(IProgramOutputManagerController controller, IParentWindowWrapper parentWindowWrapper,
         ISettingsSerializer<List<ProgramOutputSettings>> serializer)
      {
         m_Controller = controller;
         m_ParentWindowWrapper = parentWindowWrapper;
         m_ProgramOutputSettingsSerializer = serializer;
         // The defaults are replaced by the reload inside RemoveMissingProgramEntries when a
         // stored list exists. If nothing is stored, the defaults are kept, pruned and saved.
         InitializeDefaultProgramsSettings();
         RemoveMissingProgramEntries();
      }

      /// <summary>
      /// Verify program still exists in the system
      /// </summary>
      public void RemoveMissingProgramEntries()
      {
         // The reload comes first so that pruning works on the stored list. Pruning the in-memory
         // copy could save over entries written by another client.
         ReloadProgramOutputSettings();

         ObservableCollection<ProgramOutputSettings> progsettings = new ObservableCollection<ProgramOutputSettings>();
         foreach (ProgramOutputSettings settings in ProgramOutputs)
         {
            // A null Executable is passed as an empty string, so ProgramExists always receives a
            // non-null path.
            if (m_Controller.ProgramExists(settings.Executable ?? string.Empty))
               progsettings.Add(settings);
         }

         ProgramOutputs = progsettings;
         // The pruned list is written back. Under contention the save is skipped and the stale
         // entries stay stored until the next prune.
         SaveProgramOutputSettings();
      }

      private void InitializeDefaultProgramsSettings()
      {
         ProgramOutputs = new ObservableCollection<ProgramOutputSettings>
         {
            new ProgramOutputSettings()
            {
               DisplayName = Resources.ProgramOutputPaint,
               Executable = Constants.PaintExe,
               IsImageOutput = true
            },
            new ProgramOutputSettings()
            {
               DisplayName = Resources.ProgramOutputPhotoshop,
               Executable = Constants.PhotoshopExe,
               IsImageOutput = true
            },
            new ProgramOutputSettings()
            {
               DisplayName = Resources.ProgramOutputImageReady,
               Executable = Constants.ImageReadyExe,
               IsImageOutput = true
            },
            new ProgramOutputSettings()
            {
               DisplayName = Resources.ProgramOutputPaintShopPro,
               Executable = Constants.PaintShopProExe,
               IsImageOutput = true
            },
            new ProgramOutputSettings()
            {
               DisplayName = Resources.ProgramOutputJascPaintShopPro,
               Executable = Constants.JascPaintShopProExe,
               IsImageOutput = true
            },
            new ProgramOutputSettings()
            {
               DisplayName = Resources.ProgramOutputWinMediaPlayer,
               Executable = Constants.WinMediaPlayerExePath,
               Parameters = Constants.WinMediaPlayerParams,
               IsImageOutput = false,
               IsVideoOutput = true,
               IsAnimatedGIFOutput = true,
            },
         };
      }

      /// <summary>
      /// This will display a modal program settings dialog.
      /// </summary>
      public void ShowManagePrograms()
      {
         // The dialog edits the freshly loaded collection in place, so the reload has to happen
         // before it is created.
         ReloadProgramOutputSettings();
         if (Utilities.ExtensionMethods.ShowDialog(new ManageProgramsWindow()
                {DataContext = new ManageProgramsVm(ProgramOutputs)}, m_ParentWindowWrapper.Handle) == true)
         {
            SaveProgramOutputSettings();
            // Editing happens inside the same collection instance, which means SetProperty fired
            // no change. This raises one by hand so bindings refresh.
            OnPropertyChanged("ProgramOutputs");
         }
         else
         {
            // On cancel, edits made in the dialog are thrown away by reading the stored list
            // again.
            ReloadProgramOutputSettings();
         }
      }

      // We get a lock on this mutex to ensure that the program outputs are only written to and read from one thread at a time
      // If more than one client is attempting to accesss the program output list at a time, then the shared access will 
      // throw exceptions and may yield unexpected results. A client may receive a list what was just in the state of being updated.
      private void ReloadProgramOutputSettings()
      {
         RunWithMutex(ReloadProgramOutputSettingsInternal, TimeSpan.FromSeconds(ProgramSettingsMutexWaitTimeInSec));
      }

      private void SaveProgramOutputSettings()
      {
         // A zero timeout means the save gives up immediately if the mutex is held, rather than
         // blocking the UI.
         RunWithMutex(SaveProgramOutputSettingsInternal, TimeSpan.Zero);
      }

      /// <summary>
      /// Returns a list of programs for a share type
      /// </summary>
      /// <param name="shareType">The type of item to be shared (image, animated image or video)</param>
      /// <returns>All programs that may be used to share the given document</returns>
      public ObservableCollection<ProgramOutputSettings> GetProgramsForShareType(DocumentShareType shareType)
      {
         switch (shareType)
         {
            case DocumentShareType.ImageShareType:
               // Each case returns a new filtered collection, so changes to it do not touch
               // ProgramOutputs.
               return new ObservableCollection<ProgramOutputSettings>(ProgramOutputs.Where(pg => pg.IsImageOutput));
            case DocumentShareType.VideoShareType:
               return new ObservableCollection<ProgramOutputSettings>(ProgramOutputs.Where(pg => pg.IsVideoOutput));
            case DocumentShareType.AnimatedImageShareType:
               return new ObservableCollection<ProgramOutputSettings>(ProgramOutputs.Where(pg => pg.IsAnimatedGIFOutput));
         }

         // An unknown share type returns the live collection itself rather than a copy.
         return ProgramOutputs;
      }

      /// <summary>
      /// Helper method to fire a dialog
      /// </summary>
      public ProgramOutputSettings ShowSelectProgramOutputDialog(DocumentShareType docType, IntPtr parentHandle, Window owner = null)
      {
         ReloadProgramOutputSettings();

         var selectProgramOutputWindow = new SelectProgramOutputWindow();

         var selectProgramOutputVm = new SelectProgramOutputVm(selectProgramOutputWindow, this);
         selectProgramOutputWindow.DataContext = selectProgramOutputVm;
         selectProgramOutputVm.ShareType = docType;
         selectProgramOutputVm.Programs = GetProgramsForShareType(docType);
         // The first program is preselected. If no program fits the share type, the selection is
         // null.
         selectProgramOutputVm.SelectedSettings = selectProgramOutputVm.Programs.FirstOrDefault();

         bool? dialogResult = null;
         // An owner window takes precedence over a raw handle. If neither is given, the dialog is
         // not shown and the method returns null.
         if (owner != null)
            dialogResult = selectProgramOutputWindow.ShowDialog(owner);
         else if (parentHandle != IntPtr.Zero)
            dialogResult = selectProgramOutputWindow.ShowDialog(parentHandle);

         // A null result or false, meaning cancelled or never shown, yields null instead of the
         // selection.
         return !dialogResult.HasValue || !dialogResult.Value ? null : selectProgramOutputVm.SelectedSettings;
      }

      /// <summary>
      /// Run an action with the appropriate mutex.
      /// </summary>
      /// <param name="action">The action to run.</param>
      /// <param name="timeout">How long to wait for the mutex before giving up.</param>
      private static void RunWithMutex(Action action, TimeSpan timeout)
      {
         // The mutex is named, so it is shared across processes. Every caller opens its own handle
         // and disposes it here.
         using (var m = new Mutex(false, Constants.ProgramOutputSettingsMutexNameConstant))
         {
            bool hasMutex = false;
            try
            {
               try
               {
                  hasMutex = m.WaitOne(timeout);
                  // On timeout the action is skipped silently, and callers cannot tell that it did
                  // not run.
                  if (!hasMutex)
                     return;
               }
               catch (AbandonedMutexException)
               {
                  // An abandoned mutex is still acquired by this thread, so it counts as owned and
                  // must be released.
                  hasMutex = true;
               }
               action();
            }
            finally
            {
               // The release is only attempted when ownership was gained. Releasing an unowned
               // mutex throws.
               if (hasMutex)
                  m.ReleaseMutex();
            }
         }
      }

      /// <summary>
      /// List of programs output settings
      /// </summary>
      public ObservableCollection<ProgramOutputSettings> ProgramOutputs
      {
         get => m_ProgramOutputSettings;
         private set => SetProperty(ref m_ProgramOutputSettings, value);
      }

      private void ReloadProgramOutputSettingsInternal()
      {
         var settings = m_ProgramOutputSettingsSerializer.MigrateAndDeserialize("program_output_settings_list");
         // A missing or unreadable store keeps the current list, or produces an empty list if
         // there is none, never null.
         ProgramOutputs = settings != null
            ? new ObservableCollection<ProgramOutputSettings>( settings)
            : ProgramOutputs ?? new ObservableCollection<ProgramOutputSettings>();
      }

      private void SaveProgramOutputSettingsInternal()
      {
         m_ProgramOutputSettingsSerializer.Serialize("program_output_settings_list",
            new List<ProgramOutputSettings>(ProgramOutputs));
      }
   }
}
