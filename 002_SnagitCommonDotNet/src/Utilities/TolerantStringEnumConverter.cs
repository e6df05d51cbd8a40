/*
 * Reads enums from JSON strings like the base converter, but returns the configured DefaultValue
 * instead of throwing when a value cannot be read, such as an unknown name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SnagitCommonDotNet.Utilities
{
	public class TolerantStringEnumConverter : StringEnumConverter
	{
		public object DefaultValue { get; }

		public TolerantStringEnumConverter( object defaultValue )
		{
			DefaultValue = defaultValue;
		}

		public override object ReadJson( JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer )
		{
			try
			{
				return base.ReadJson( reader, objectType, existingValue, serializer );
			}
			catch( System.Exception )
			{
				return DefaultValue;
			}
		}
	}
}
