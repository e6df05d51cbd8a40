using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Media;
using Newtonsoft.Json;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	///     Serializes and deserializes a list of colors
	/// </summary>
	public partial class MyColorSerialization : IMyColorsSerialization
	{
		#region Constructor

		/// <summary>
		/// Created eagerly by the static initializer, so every caller shares this one instance.
		/// </summary>
		private static readonly MyColorSerialization _serialization = new MyColorSerialization();

		#endregion

		#region Properties

		public static MyColorSerialization Instance
		{
			get { return _serialization; }
		}

		#endregion

		#region IColorSerialization Members

		/// <summary>
		///     Serializes a list of MyColors
		/// </summary>
		/// <param name="myColors">The list to serialize</param>
		/// <returns>The serialized string</returns>
		public string Serialize(MyColors myColors)
		{
			// Serialization failures yield an empty string rather than an exception, so a write
			// still produces a file.
			try
			{
				return JsonConvert.SerializeObject(myColors, Formatting.Indented);
			}
			catch (JsonSerializationException)
			{
				return String.Empty;
			}
		}

		/// <summary>
		///     Serializes a list of MyColors to the my colors file
		/// </summary>
		/// <param name="myColors">The list to serialize</param>
		public void SerializeToFile(MyColors myColors)
		{
			try
			{
				// If the colors file has been hidden by the shell extension, unhide it.
				using (new FileUnhiderRehider(GetMyColorsFile()))
				{
					// FileMode.Create truncates any existing file, so the palette is replaced
					// whole and never appended.
					using (
						FileStream fs = new FileStream(GetMyColorsFile(), FileMode.Create, FileAccess.Write,
							FileShare.None))
					{
						string json = Serialize(myColors);
						// Passing true writes a UTF-8 byte order mark before the JSON text.
						UTF8Encoding utf8 = new UTF8Encoding(true);
						byte[] bits = utf8.GetBytes(json);
						fs.Write(bits, 0, bits.Length);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		///     Deserializes a json string into a List of MyColors
		/// </summary>
		/// <param name="json">JSON string</param>
		/// <returns>
		///     Returns a MyColors object that was created from the given json.
		///     Returns default object, if the json string could not be deserialized.
		/// </returns>
		public MyColors Deserialize(string json)
		{
			MyColors result;
			try
			{
				result = JsonConvert.DeserializeObject<MyColors>(json);
			}
			catch(JsonSerializationException)
			{
				result = null;
			}
			catch(JsonReaderException)
			{
				result = null;
			}

			// Null input, bad JSON and JSON without a Colors array all end here, so callers always
			// get a non-null Colors list.
			if(result?.Colors == null)
			{
				// Return the default object
				result = new MyColors { Colors = new List<Color>() };
			}

			return result;
		}

		/// <summary>
		///     Deserializes the contents of the my colors file into a List of MyColors
		/// </summary>
		/// <returns>A list of my colors.</returns>
		public MyColors DeserializeFromFile()
		{
			// Stays null when the file is missing or unreadable, which falls through to the empty
			// default below.
			MyColors colors = null;
			try
			{
				if(File.Exists(GetMyColorsFile()))
				{
					colors = Deserialize(File.ReadAllText(GetMyColorsFile()));
				}
			}
			catch(Exception)
			{
			}

			if(colors?.Colors == null)
			{
				// Return the default object.
				colors = new MyColors { Colors = new List<Color>() };
			}

			return colors;
		}

		#endregion

		/// <summary>
		/// Resolved on every call, so the path follows whatever ISnagitPaths is registered at that
		/// moment.
		/// </summary>
		private static string GetMyColorsFile()
		{
			ISnagitPaths paths = DependencyContainer.Resolve<ISnagitPaths>();
			return Path.Combine(paths.UserSettingsDirectory, MyColorsFileName);
		}
	}
}
