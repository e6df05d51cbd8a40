// Stand-in for the SystemWrapper library's file wrapper: only the members this project and the
// DynamicResources stand-in call.
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Passes each call to System.IO.File.
    /// </summary>
    public class FileWrap : IFile
    {
        public bool Exists( string path )
        {
            return File.Exists( path );
        }

        public string ReadAllText( string path )
        {
            return File.ReadAllText( path );
        }

        public void WriteAllText( string path, string contents )
        {
            File.WriteAllText( path, contents );
        }
    }
}
