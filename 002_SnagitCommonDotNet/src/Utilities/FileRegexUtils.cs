/*
 * Builds a regex that matches a non-empty name made up only of characters that are valid in file
 * names.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace SnagitCommonDotNet.Utilities
{
	public class FileRegexUtils
	{
		private static readonly string fileNameFilter = "^[^" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + @"]+$";
		public static string FileNameFilter => fileNameFilter;
	}
}
