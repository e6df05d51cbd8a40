// Stand-in for the SystemWrapper library's file wrapper: only the members this project and the
// DynamicResources stand-in call.
namespace SystemInterface.IO
{
    /// <summary>
    /// Mockable access to System.IO.File.
    /// </summary>
    public interface IFile
    {
        bool Exists( string path );

        string ReadAllText( string path );

        void WriteAllText( string path, string contents );
    }
}
