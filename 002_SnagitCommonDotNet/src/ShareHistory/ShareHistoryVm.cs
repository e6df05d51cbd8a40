/*
 * Keeps the share history as an observable list backed by an XML file in the given directory. The
 * constructor loads the file and sorts it newest first. LoadShareHistory drops entries older than
 * 90 days, SaveShareHistory rewrites the whole file, and SortShareHistory orders the list by date,
 * title or destination. Loading and sorting both replace the ShareEvents instance instead of
 * editing it, so bindings react through the property change. File errors on load or save are
 * swallowed, and the in-memory list stays as it was.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Xml;
using SystemInterface.IO;
using SnagitCommonDotNet.Utilities;
using ObsaDex.CloudServices.Api;
using ObsaDex.Win32;

using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.ShareHistory
{
   public class ShareHistoryVm : ViewModelBase
   {
      private readonly string                         m_xmlPath;
      private ObservableCollection<ShareEvent>        m_shareEvents;
      private SortingType                             m_sortColumn;
      private bool                                    m_sortAscending;
      private RelayCommand<string>                    m_copyLinkCommand;
      private RelayCommand<ShareEvent>                m_removeCommand;

      public ShareHistoryVm(string xmlDir)
      {
         // The history file name comes from ConstantsCommonDotNet and is joined to the directory
         // passed in, which DotNetShareHistory takes from the user settings directory.
         m_xmlPath = Path.Combine(xmlDir, ConstantsCommonDotNet.ShareHistoryFileName);

         // Date descending is the starting order, so the newest share is listed first.
         m_sortColumn = SortingType.Date;
         m_sortAscending = false;

         LoadShareHistory();
         SortShareHistory();
      }

      public void LoadShareHistory()
      {
         // When the file is missing or reading throws, ShareEvents keeps its current value. On
         // first construction that value is null, and it becomes an empty list below. A file that
         // deserializes to another type gives null through the as cast and also ends up as an
         // empty list.
         if (File.Exists(m_xmlPath))
         {
            var serializer = new DataContractSerializer(typeof(ObservableCollection<ShareEvent>));
            try
            {
               using var stream = File.Open(m_xmlPath, FileMode.Open, FileAccess.Read, FileShare.Read);
               ShareEvents = serializer.ReadObject(stream) as ObservableCollection<ShareEvent>;
            }
            catch (Exception) {}
         }

         //clean up items that are over 90 days old
         if (ShareEvents != null)
         {
            var today = DateTime.Now;
            var days  = TimeSpan.FromDays(90);
            // Keeps events younger than 90 days: an event 89 days old stays, and one 90 days old
            // or older is dropped. The filtered list is a new collection, and the drop reaches the
            // file only when SaveShareHistory next runs.
            ShareEvents = ShareEvents.Where(x => (today - x.EventTime) < days).ToObservableCollection();
         }
         else
         {
            ShareEvents = new ObservableCollection<ShareEvent>();
         }
      }

      public void SaveShareHistory()
      {
         try
         {
            var xmlWriterSettings = new XmlWriterSettings
            {
               Indent = true,
               NewLineHandling = NewLineHandling.Entitize,
               CloseOutput = true
            };
            Stream fs = null;

            try
            {
               using var fileUnhiderRehider = new FileUnhiderRehider(m_xmlPath);
               // FileMode.Create truncates any existing file, so the whole list is rewritten each
               // time.
               fs = File.Open(m_xmlPath, FileMode.Create, FileAccess.Write);

               var serializer = new DataContractSerializer(typeof(ObservableCollection<ShareEvent>));
               using var writer = XmlWriter.Create(fs, xmlWriterSettings);
               // With CloseOutput set, the writer now owns the stream and closes it on disposal,
               // so fs is cleared to keep the finally block from disposing it again. If
               // XmlWriter.Create throws, fs is still set and the finally block closes the stream.
               // The using declarations dispose the writer before the FileUnhiderRehider when the
               // try block ends.
               fs = null;
               serializer.WriteObject(writer, ShareEvents);
            }
            finally
            {
               fs?.Dispose();
            }
         }
         catch (Exception) {}
      }

      public void SortShareHistory()
      {
         // Each sort builds a new ordered collection. OrderBy is stable, so equal keys keep their
         // earlier order. Any other sorting type leaves the list untouched.
         switch (CurrentSortingType)
         {
            case SortingType.Date:
               ShareEvents = SortAscending
                                ? ShareEvents.OrderBy(x => x.EventTime).ToObservableCollection()
                                : ShareEvents.OrderByDescending(x => x.EventTime).ToObservableCollection();
               break;

            case SortingType.Name:
               ShareEvents = SortAscending
                                ? ShareEvents.OrderBy(x => x.DocumentTitle).ToObservableCollection()
                                : ShareEvents.OrderByDescending(x => x.DocumentTitle).ToObservableCollection();
               break;

            case SortingType.Destination:
               ShareEvents = SortAscending
                                ? ShareEvents.OrderBy(x => x.DestinationName).ToObservableCollection()
                                : ShareEvents.OrderByDescending(x => x.DestinationName).ToObservableCollection();
               break;

            default: break;
         }
      }

      public ObservableCollection<ShareEvent> ShareEvents
      {
         get => m_shareEvents;
         set => SetProperty(ref m_shareEvents, value);
      }

      public SortingType CurrentSortingType
      {
         get => m_sortColumn;
         set
         {
            // Picking the current column flips the direction; for example, Date descending becomes
            // Date ascending. Picking another column switches to it in descending order, and
            // SortAscending is announced explicitly so the notification goes out even when it was
            // already false.
            if (m_sortColumn == value)
            {
               SortAscending = !SortAscending;
            }
            else
            {
               m_sortColumn = value;
               SortAscending = false;
               OnPropertyChanged(nameof( SortAscending ));
            }
            // Re-sorting here updates the list as soon as the column or direction changes.
            SortShareHistory();
         }
      }

      public bool SortAscending
      {
         get => m_sortAscending;
         set => SetProperty(ref m_sortAscending, value);
      }

      /// <summary>
      /// Both commands can always execute, so they stay enabled whatever the parameter is.
      /// </summary>
      public RelayCommand<string> CopyLinkCommand => m_copyLinkCommand ??
                                                     ( m_copyLinkCommand = new RelayCommand<string>(OnCopyLink, unused => true) );

      private void OnCopyLink(string link)
      {
         Clipboard.SetText(link);
      }

      public RelayCommand<ShareEvent> RemoveShareEventCommand => m_removeCommand ??
                                                                 ( m_removeCommand = new RelayCommand<ShareEvent>(OnRemove, unused => true) );

      private void OnRemove(ShareEvent shareEvent)
      {
         // Removal changes only the in-memory list; this method does not save, so the file keeps
         // the event until SaveShareHistory runs.
         ShareEvents.Remove(shareEvent);
      }
   }
}
