// Stand-in for the maker's plugin SDK (extensibility framework): only the members this project calls.
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// Holds the contexts the host offers to features.
    /// </summary>
    public class AppContextProvider : IAppContextProvider
    {
        private readonly List<object> _contexts = new List<object>();

        public void Add( object context )
        {
            _contexts.Add( context );
        }

        public T GetContext<T>() where T : class
        {
            return _contexts.OfType<T>().FirstOrDefault();
        }
    }
}

namespace ObsaDex.ExtensibilityFramework.Composition.Catalogs
{
    /// <summary>
    /// Chooses which of a folder's files are catalogued.
    /// </summary>
    public interface ICatalogFilter
    {
        IEnumerable<string> FilterFiles( IEnumerable<string> filePaths );
    }

    /// <summary>
    /// Catalogs the assemblies among a folder's files that pass the filter.
    /// </summary>
    public class FilteredDirectoryCatalog : ComposablePartCatalog
    {
        private readonly AggregateCatalog _catalog = new AggregateCatalog();

        public FilteredDirectoryCatalog( string path, ICatalogFilter filter )
        {
            var files = Directory.GetFiles( path, "*", SearchOption.TopDirectoryOnly );
            foreach( var file in filter.FilterFiles( files ) )
            {
                _catalog.Catalogs.Add( new AssemblyCatalog( file ) );
            }
        }

        public override IQueryable<ComposablePartDefinition> Parts => _catalog.Parts;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                _catalog.Dispose();
            }

            base.Dispose( disposing );
        }
    }
}
