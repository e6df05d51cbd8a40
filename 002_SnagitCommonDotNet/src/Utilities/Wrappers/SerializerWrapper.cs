using System;
using System.IO;
using System.Xml.Serialization;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Stores T as XML. Content that can't be written or read gives false or default(T); file
    /// system errors are left to the callers, which catch them.
    /// </summary>
    internal sealed class SerializerWrapper<T> : ISerializer<T>
    {
        private readonly XmlSerializer _serializer = new XmlSerializer( typeof( T ) );

        public bool Serialize( string filePath, bool append, T o )
        {
            using( var writer = new StreamWriter( filePath, append ) )
            {
                try
                {
                    _serializer.Serialize( writer, o );
                    return true;
                }
                catch( InvalidOperationException )
                {
                    return false;
                }
            }
        }

        public T Deserialize( string filePath )
        {
            if( !File.Exists( filePath ) )
            {
                return default( T );
            }

            using( var stream = File.OpenRead( filePath ) )
            {
                return Read( PreventXXEUtils.CreatePreventXXEXmlReaderFromStream( stream ) );
            }
        }

        public T DeserializeXml( string xml )
        {
            return Read( PreventXXEUtils.CreatePreventXXEXmlReaderFromStringReader( new StringReader( xml ) ) );
        }

        private T Read( System.Xml.XmlReader reader )
        {
            using( reader )
            {
                try
                {
                    return (T)_serializer.Deserialize( reader );
                }
                catch( InvalidOperationException )
                {
                    return default( T );
                }
            }
        }
    }
}
