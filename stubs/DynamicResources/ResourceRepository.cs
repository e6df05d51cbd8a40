// Stand-in for the maker's downloadable-resources library: only the members this project calls.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SystemInterface.IO;

namespace DynamicResources
{
    /// <summary>
    /// Stores one set of resource texts per culture.
    /// </summary>
    public interface IResourceRepository
    {
        /// <summary>
        /// The texts stored for the culture name, or null when there are none.
        /// </summary>
        IDictionary<string, string> GetResources( string cultureName );

        /// <summary>
        /// Stores a JSON object of resource id to text for the culture name.
        /// </summary>
        void SaveResources( string cultureName, string json );
    }

    /// <summary>
    /// Keeps each culture's texts in the file "culture name.json" of a folder.
    /// </summary>
    public class JsonResourceRepository : IResourceRepository
    {
        private readonly IFile _file;
        private readonly string _folder;

        public JsonResourceRepository( IFile file, string folder )
        {
            _file = file;
            _folder = folder;
        }

        public IDictionary<string, string> GetResources( string cultureName )
        {
            var path = GetPath( cultureName );
            return _file.Exists( path ) ? Parse( _file.ReadAllText( path ) ) : null;
        }

        public void SaveResources( string cultureName, string json )
        {
            // Parsed first, so text that is not a JSON object of strings is never stored.
            Parse( json );
            Directory.CreateDirectory( _folder );
            _file.WriteAllText( GetPath( cultureName ), json );
        }

        private string GetPath( string cultureName )
        {
            return Path.Combine( _folder, cultureName + ".json" );
        }

        private static IDictionary<string, string> Parse( string json )
        {
            return JsonConvert.DeserializeObject<Dictionary<string, string>>( json );
        }
    }
}
