/*
 * Connects callers to one share-history view model, which lives as long as this object, and to at
 * most one open history window. A new share event is added, re-sorted and written to disk at once,
 * and Refresh reloads from disk. The window is reused while it is open and built again after it
 * closes.
 */
using System;
using System.Windows;

using SnagitCommonDotNet.Utilities;

using WPFCommonControls.Utilities;

namespace SnagitCommonDotNet.ShareHistory
{
   public class DotNetShareHistory : IShareHistory, IShareHistoryInterop
   {
      private readonly ShareHistoryVm m_viewModel;
      private ShareHistoryWindow     m_window;

      public DotNetShareHistory(ISnagitPaths snagitPaths)
      {
         m_viewModel = new ShareHistoryVm(snagitPaths.UserSettingsDirectory);
      }

      public void AddShareEvent(string documentName, string destinationName, string destinationLink, IntPtr documentHBitmap)
      {
         // The HBITMAP is turned into a Bitmap here, and ShareEvent then shrinks it to a
         // thumbnail.
         var share = new ShareEvent(documentName, destinationName, destinationLink, BitmapUtils.ConvertHBitmamToBitmap(documentHBitmap));

         m_viewModel.ShareEvents.Add(share);
         // Sorting replaces ShareEvents with a new collection, so an open window rebinds and shows
         // the new event in its sorted place.
         m_viewModel.SortShareHistory();
         m_viewModel.SaveShareHistory();
      }

      public void Refresh()
      {
         m_viewModel.LoadShareHistory();
         m_viewModel.SortShareHistory();
      }

      public void OpenShareHistoryWindow()
      {
         // An existing window, even a hidden one, is made visible and brought forward instead of
         // opening a second window.
         if (m_window != null)
         {
            m_window.Visibility = Visibility.Visible;
            m_window.Activate();
            return;
         }

         m_window = new ShareHistoryWindow(m_viewModel);
         m_window.Closed += OnShareHistoryClosed;

         m_window.Show();
      }

      private void OnShareHistoryClosed(object sender, EventArgs e)
      {
         // Unhooking the handler and clearing the reference lets the next open create a fresh
         // window over the same view model.
         m_window.Closed -= OnShareHistoryClosed;
         m_window = null;
      }
   }
}
