/*
 * Settable data holder for IContent: a headline, body text, an image, and whether the image goes
 * above the headline.
 */
using System.Windows.Media;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services.Model
{
	public sealed class ContentData : IContent
	{
		public string Headline { get; set; }
		public string BodyText { get; set; }
		public ImageSource Image { get; set; }
		public bool ImageAboveHeadline { get; set; }
	}
}
