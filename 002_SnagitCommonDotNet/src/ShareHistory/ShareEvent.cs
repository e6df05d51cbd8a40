/*
 * Records one share: the document title, destination name and link, a local timestamp and a small
 * thumbnail, all as data members for DataContractSerializer. Two values are derived for display.
 * TimeString formats the timestamp through a resource text, and ThumbnailSource converts the
 * Bitmap thumbnail into a WPF BitmapSource once and caches it. The cached source is not a data
 * member, so after loading from disk it is rebuilt from Thumbnail on first use.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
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
   [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/SnagitCommonDotNet")]
   public class ShareEvent
   {
      private string m_documentTitle;
      private string m_destinationName;
      private string m_link;
      private DateTime m_eventTime;
      private Bitmap m_thumbnail;
      private BitmapSource m_thumbnailSource;

      public ShareEvent() {}

      public ShareEvent(string docTitle, string destName, string destLink, Bitmap thumbnail)
      {
         DocumentTitle = docTitle;
         DestinationName = destName;
         Link = destLink;
         // BitmapUtils.ResizeBitmap reduces the stored thumbnail to 80 by 60. EventTime is local
         // time, which the 90-day cleanup in ShareHistoryVm compares against DateTime.Now.
         Thumbnail = BitmapUtils.ResizeBitmap(thumbnail, 80d, 60d, true);
         EventTime = DateTime.Now;
      }

      [DataMember]
      public string DocumentTitle
      {
         get => m_documentTitle;
         set
         {
            m_documentTitle = value;
         }
      }

      [DataMember]
      public string DestinationName
      {
         get => m_destinationName;
         set
         {
            m_destinationName = value;
         }
      }

      [DataMember]
      public string Link
      {
         get => m_link;
         set
         {
            m_link = value;
         }
      }

      [DataMember]
      public DateTime EventTime
      {
         get => m_eventTime;
         set
         {
            m_eventTime = value;
         }
      }

      /// <summary>
      /// Bitmap is a data member, so the thumbnail pixels are written into the history file along
      /// with the text fields.
      /// </summary>
      [DataMember]
      public Bitmap Thumbnail
      {
         get => m_thumbnail;
         set
         {
            m_thumbnail = value;
         }
      }

      public string TimeString
      {
         get
         {
            // Despite the variable names, both patterns are the long forms. The date part is
            // formatted with a culture built from the UI culture tag. The time part passes no
            // provider, so it uses the thread's current culture. Both strings fill placeholders in
            // the ShareHistoryTimeText resource.
            var cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.IetfLanguageTag);
            var formatShortDate = cultureInfo.DateTimeFormat.LongDatePattern;
            var formatShortTime = cultureInfo.DateTimeFormat.LongTimePattern;
            return string.Format(CultureInfo.CurrentUICulture,
                                 Resources.ShareHistoryTimeText,
                                 EventTime.ToString(formatShortDate, cultureInfo),
                                 EventTime.ToString(formatShortTime));
         }
      }

      public BitmapSource ThumbnailSource
      {
         get
         {
            // Thumbnail must be set by the first read; later reads return the cached source.
            if (m_thumbnailSource == null)
            {
               // GetHbitmap creates a GDI bitmap that the caller owns. It is freed with
               // DeleteObject once the BitmapSource exists, so each first read leaves no GDI
               // handle behind.
               var hBitmap = Thumbnail.GetHbitmap();
               m_thumbnailSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                                                                         IntPtr.Zero,
                                                                         System.Windows.Int32Rect.Empty,
                                                                         BitmapSizeOptions.FromEmptyOptions());
               ObsaDex.Win32.GDI32.DeleteObject(hBitmap);
            }

            return m_thumbnailSource;
         }
         set => m_thumbnailSource = value;
      }
   }
}
