/*
 * Forwards file dialog settings and results to a Microsoft.Win32 FileDialog that a subclass builds
 * in CreateFileDialog, and SaveFileDialogWrapper builds a SaveFileDialog. Before CreateFileDialog
 * runs, or after ResetFileDialog, getters return null (FilterIndex returns 0), setters do nothing
 * and ShowDialog returns false. Callers therefore create the dialog before setting properties and
 * showing it.
 */
using Microsoft.Win32;

namespace SnagitCommonDotNet.OfflineActivation.Wrappers
{
	/// <summary>
	/// Microsoft.Win32.FileDialog
	/// </summary>
	public abstract class FileDialogWrapper: IFileDialogWrapper
	{
		protected FileDialog FileDialog { get; set; }

		/// <inheritdoc />
		public string FileName { get { return FileDialog?.FileName; } set { if(FileDialog != null) { FileDialog.FileName = value; } } }

		/// <inheritdoc />
		public string Filter { get { return FileDialog?.Filter; } set { if (FileDialog != null) { FileDialog.Filter = value; } } }

		/// <inheritdoc />
		public int FilterIndex { get { return FileDialog?.FilterIndex ?? 0; } set { if (FileDialog != null) { FileDialog.FilterIndex = value; } } }

		/// <inheritdoc />
		public string InitialDirectory { get { return FileDialog?.InitialDirectory; } set { if (FileDialog != null) { FileDialog.InitialDirectory = value; } } }

		/// <inheritdoc />
		public string Title { get { return FileDialog?.Title; } set { if (FileDialog != null) { FileDialog.Title = value; } } }

		/// <inheritdoc />
		public string[] FileNames => FileDialog?.FileNames;

		/// <inheritdoc />
		public void ResetFileDialog()
		{
			// Drops the dialog, so the next use needs a fresh CreateFileDialog and starts from
			// default settings.
			FileDialog = null;
		}

		/// <inheritdoc />
		public bool ShowDialog()
		{
			// The platform dialog returns a nullable bool, and a null result becomes false, as a
			// missing dialog does.
			return FileDialog?.ShowDialog() ?? false;
		}

		/// <inheritdoc />
		public abstract void CreateFileDialog();
	}

	/// <summary>
	/// Microsoft.Win32.SaveFileDialog
	/// </summary>
	public class SaveFileDialogWrapper: FileDialogWrapper, ISaveFileDialogWrapper
	{
		/// <inheritdoc />
		public override void CreateFileDialog()
		{
			FileDialog = new SaveFileDialog();
		}
	}
}
