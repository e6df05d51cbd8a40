namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Reads and writes the user's own colour swatches, shared by the program's processes.
    /// </summary>
    public interface IMyColorsSerialization
    {
        void SerializeToFile( MyColors myColors );
        MyColors DeserializeFromFile();
    }
}
