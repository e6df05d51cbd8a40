/*
 * Renders a small HTML-like markup in a TextBlock as bold runs, bulleted lists and plain text.
 * Changing the Text property and attaching both lead to UpdateTextBlock. UpdateTextBlock clears
 * the block and shows markup-free text as it is; any other text goes to AddInlines. AddInlines
 * reads the string from the front, sends list starts to AddBulletedList and all else to
 * GetNextSimpleInline, and each advances the string through a ref parameter. Malformed markup
 * makes the parse return false, and the raw string is then shown as plain text.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Shapes;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// Provides support for using limited, unencoded HTML within a TextBlock.
	/// Currently supports bolding text and bulleted lists.
	/// </summary>
	sealed partial class SimpleHtmlTextBlockBehavior
		: Behavior<TextBlock>
	{
		public string Text
		{
			get => (string)GetValue(TextProperty);
			set => SetValue(TextProperty, value);
		}

		public static readonly DependencyProperty TextProperty
			= DependencyProperty.Register(
				"Text",
				typeof(string),
				typeof(SimpleHtmlTextBlockBehavior),
				new PropertyMetadata(
					string.Empty,
					new PropertyChangedCallback(OnTextPropertyChanged)));

		/// <summary>
		/// Holds the platform newline characters plus a space. They are trimmed around list tags so
		/// that indentation and line breaks in the markup don't become text.
		/// </summary>
		private static readonly char[] CharactersToTrim
			= Environment.NewLine.ToCharArray()
			.Append(' ')
			.ToArray();

		/// <summary>
		/// The dependency property needs this static change callback. It forwards to the instance
		/// so that a Text change rebuilds the block.
		/// </summary>
		private static void OnTextPropertyChanged(
			DependencyObject @object,
			DependencyPropertyChangedEventArgs args)
			=> ((SimpleHtmlTextBlockBehavior)@object).OnTextPropertyChanged();

		private void OnTextPropertyChanged()
			=> UpdateTextBlock();

		protected override void OnAttached()
			=> UpdateTextBlock();

		private void UpdateTextBlock()
		{
			if (null == AssociatedObject)
			{
				return;
			}

			AssociatedObject.Text = string.Empty;
			AssociatedObject.Inlines.Clear();
			string clientText = Text;

			// HtmlEncode returns the string unchanged only when it has none of the characters HTML
			// escapes, such as angle brackets, ampersands or quotes, so no tag can be present.
			if (clientText == WebUtility.HtmlEncode(clientText))
			{
				// If the text doesn't need to be encoded, fast-out and set it as-is.
				AssociatedObject.Text = clientText;
				return;
			}

			if (!AddInlines(AssociatedObject.Inlines, clientText))
			{
				AssociatedObject.Text = Text;
			}
		}

		private bool AddInlines(InlineCollection allInlines, string clientText)
		{
			while (!string.IsNullOrEmpty(clientText))
			{
				if (clientText.StartsWith(BulletedListElementStart))
				{
					clientText = clientText.Substring(
							BulletedListElementStart.Length)
						.TrimStart(CharactersToTrim);

					if (!AddBulletedList(allInlines, ref clientText))
					{
						return false;
					}

					continue;
				}

				Inline inlineToAdd = GetNextSimpleInline(ref clientText);
				if (null == inlineToAdd)
				{
					return false;
				}

				allInlines.Add(inlineToAdd);
			}

			return true;
		}

		private bool AddBulletedList(InlineCollection allInlines, ref string clientText)
		{
			// The closing list tag must appear somewhere ahead before any entry is parsed.
			if (!clientText.Contains(BulletedListElementEnd))
			{
				return false;
			}

			do
			{
				clientText = clientText.TrimStart(CharactersToTrim);

				if (!clientText.StartsWith(BulletedListEntryStart))
				{
					return false;
				}

				clientText = clientText.Substring(BulletedListEntryStart.Length);
				int bulletedListTextEnd = clientText.IndexOf(BulletedListEntryEnd, StringComparison.Ordinal);
				// A missing entry end (-1) and an empty entry (0) both fail the whole parse.
				if (bulletedListTextEnd <= 0)
				{
					return false;
				}
				string innerText = clientText.Substring(0, bulletedListTextEnd);
				clientText = clientText.Substring(
					innerText.Length + BulletedListEntryEnd.Length);

				// Configured content is limited, and is expected to be translated into
				// simple bullets with a little bulleted text.
				var innerBlock = new TextBlock(new Run("\uF12B"))
				{
					TextWrapping = AssociatedObject.TextWrapping,
					FontSize = AssociatedObject.FontSize,
					FontFamily = AssociatedObject.FontFamily,
				};
				// Entry text goes through the same parser into the inner block, so an entry can
				// hold bold runs.
				AddInlines(innerBlock.Inlines, innerText);

				var bullet = new Ellipse
				{
					Height = 4,
					Width = 4,
				};
				bullet.SetResourceReference(Shape.FillProperty, "TSLabel.Foreground");

				var bulletDecorator = new BulletDecorator()
				{
					Bullet = bullet,
					Child = innerBlock,
					Margin = new Thickness(0, 4, 0, 0),
				};

				// A line break goes before each bullet unless the block's Text already ends with
				// one, which puts each entry on its own line.
				if (!AssociatedObject.Text.EndsWith(Environment.NewLine))
				{
					allInlines.Add(Environment.NewLine);
				}

				allInlines.Add(bulletDecorator);

				clientText = clientText.TrimStart(CharactersToTrim);
			}
			while (clientText.StartsWith(BulletedListEntryStart));

			// The loop stops once the remaining text no longer starts with an entry tag, and the
			// closing tag's length is then cut from the front.
			clientText = clientText.Substring(BulletedListElementEnd.Length);
			return true;
		}

		/// <summary>
		/// Takes one bold or plain Run from the front of clientText and moves clientText past it.
		/// It returns null only for a bold start with no later, non-empty bold end.
		/// </summary>
		private static Inline GetNextSimpleInline(ref string clientText)
		{
			if (clientText.StartsWith(BoldStart))
			{
				clientText = clientText.Substring(BoldStart.Length);

				int textEndLocation = clientText.IndexOf(BoldEnd, StringComparison.Ordinal);
				if (textEndLocation > 0)
				{
					var boldedText = clientText.Substring(0, textEndLocation);
					clientText = clientText.Substring(boldedText.Length + BoldEnd.Length);

					return new Run(boldedText)
					{
						FontWeight = FontWeights.SemiBold,
					};
				}
				else
				{
					// Should be paired with the End above, so bail out if it doesn't keep
					// the matching.
					return null;
				}
			}

			int nextSimpleInline = clientText.IndexOf(
				BulletedListElementStart,
				StringComparison.Ordinal);
			int nextBold = clientText.IndexOf(BoldStart, StringComparison.Ordinal);
			// Picks the nearer of the next list start and the next bold start. For example, list
			// at 12 and bold at 5 give 5, and no list (-1) with bold at 7 gives 7.
			if (nextBold > 0 && (nextSimpleInline <= 0 || nextBold < nextSimpleInline))
			{
				nextSimpleInline = nextBold;
			}

			// Plain text runs up to the next list or bold start; at position zero those branches
			// have already taken it.
			if (nextSimpleInline > 0)
			{
				var regularText = clientText.Substring(0, nextSimpleInline);
				clientText = clientText.Substring(regularText.Length);
				return new Run(regularText);
			}

			// With no later list or bold start, the rest of the string becomes one plain
			// run.
			var finalRun = new Run(clientText);
			clientText = string.Empty;
			return finalRun;
		}
	}
}
