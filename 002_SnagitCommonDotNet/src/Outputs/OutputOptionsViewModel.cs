using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	/// The base class for view models that handle options shared by all built-in outputs
	/// </summary>
	public class OutputOptionsViewModel : ViewModelBase
	{
	}

	/// <summary>
	/// Email options
	/// </summary>
	public class EmailOptionsViewModel : OutputOptionsViewModel
	{
		/// <summary>
		/// Defaults to false, so images are not pasted as HTML unless this is set.
		/// </summary>
		private bool _pasteAsHtml;

		/// <summary>
		/// whether to paste an image as HTML type
		/// </summary>
		public bool PasteAsHTML
		{
			get => _pasteAsHtml;
			set => SetProperty(ref _pasteAsHtml, value);
		}

		/// <summary>
		/// Defaults to false, so images are attached unless this is set.
		/// </summary>
		private bool _embedImagesInEmail;

		/// <summary>
		/// If true, embeds images in the email instead of attaching them
		/// </summary>
		public bool EmbedImagesInEmail
		{
			get => _embedImagesInEmail;
			set => SetProperty(ref _embedImagesInEmail, value);
		}
	}

	/// <summary>
	/// Clipboard options 
	/// </summary>
	public class ClipboardOptionsViewModel : OutputOptionsViewModel
	{
		/// <summary>
		/// Defaults to false, so clipboard images keep transparency unless this is set.
		/// </summary>
		private bool _preventClipboardTransparency;

		/// <summary>
		/// If true, prevents a transparent background for clipboard images
		/// </summary>
		public bool PreventClipboardTransparency
		{
			get => _preventClipboardTransparency;
			set => SetProperty(ref _preventClipboardTransparency, value);
		}
	}

	/// <summary>
	/// Program output options
	/// </summary>
	public class ProgramOutputOptionsViewModel : OutputOptionsViewModel
	{
	}
}
