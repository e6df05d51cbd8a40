/*
 * Six exact tag literals, lowercase and without attributes, in start and end pairs for bold text,
 * a bulleted list and one list entry.
 */
namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// The tags SimpleHtmlTextBlockBehavior recognises.
	/// </summary>
	sealed partial class SimpleHtmlTextBlockBehavior
	{
		private const string BoldStart = "<b>";
		private const string BoldEnd = "</b>";
		private const string BulletedListElementStart = "<ul>";
		private const string BulletedListElementEnd = "</ul>";
		private const string BulletedListEntryStart = "<li>";
		private const string BulletedListEntryEnd = "</li>";
	}
}
