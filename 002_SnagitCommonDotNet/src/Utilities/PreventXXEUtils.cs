/*
 * Sets up XML parsing so that external entities and DTDs are not resolved. Documents lose their
 * resolver, and readers are built with DTD processing ignored and no resolver. Each reader factory
 * builds fresh settings.
 */
using System.IO;
using System.Xml;

namespace SnagitCommonDotNet.Utilities
{
	public static class PreventXXEUtils
	{
		public static void PreventXXE( this XmlDocument doc ) =>
			doc.XmlResolver = null;

		public static XmlReaderSettings CreatePreventXXEXmlReaderSettings()
		{
			return new XmlReaderSettings
			       {
				       DtdProcessing = DtdProcessing.Ignore,
				       XmlResolver   = null
			       };
		}

		public static XmlReader CreatePreventXXEXmlReaderFromStringReader( StringReader stringReader ) => XmlReader.Create( stringReader, CreatePreventXXEXmlReaderSettings() );
		public static XmlReader CreatePreventXXEXmlReaderFromStream( Stream stream ) => XmlReader.Create( stream, CreatePreventXXEXmlReaderSettings() );
	}
}
