/*
 * Shows a WinForms folder picker inside a GDI-scaled DPI context. Callers set the public
 * properties and then call ShowDialog, which copies them onto the inner dialog, shows it, and
 * copies the chosen path back into SelectedPath.
 */
using System;
using System.Windows.Forms;
using ObsaDex.DPI;

namespace SnagitCommonDotNet.Utilities
{
	public class FolderBrowserDialogDpiSafe : IDisposable
	{
		public bool ShowNewFolderButton { get; set; } = true;
		public string SelectedPath { get; set; } = string.Empty;
		public Environment.SpecialFolder RootFolder { get; set; }
		public string Description { get; set; } = String.Empty;

		private readonly FolderBrowserDialog m_folderBrowserDialog = new FolderBrowserDialog();

		public DialogResult ShowDialog()
		{
			DPIContext context = new DPIContext();
			context.PushGDIScaledContext();

			m_folderBrowserDialog.ShowNewFolderButton = ShowNewFolderButton;
			m_folderBrowserDialog.RootFolder          = RootFolder;
			m_folderBrowserDialog.Description         = Description;

			var result = m_folderBrowserDialog.ShowDialog();
			// SelectedPath is updated whatever the result, so check the returned DialogResult
			// before using it.
			SelectedPath = m_folderBrowserDialog.SelectedPath;

			context.PopContext();

			return result;
		}

		~FolderBrowserDialogDpiSafe()
		{
			Dispose( false );
		}
		
		private void Dispose( bool disposing )
		{
			// Only the explicit Dispose path releases the inner dialog; the finalizer passes false
			// and touches no managed object.
			if( disposing && (m_folderBrowserDialog != null) )
			{
				m_folderBrowserDialog.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose( disposing: true );
			GC.SuppressFinalize( this );
		}
	}
}
