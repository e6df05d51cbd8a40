/*
 * Declares typed file and XML-string serialization for values of type T.
 */
namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface ISerializer<T>
    {
        bool Serialize(string filePath, bool append, T o);
        T Deserialize(string filePath);
        /// <summary>
        /// Reads T from an XML string already in memory, where Deserialize takes a file path.
        /// </summary>
        T DeserializeXml(string xml);
    }
}
