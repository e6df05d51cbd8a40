// Stand-in for the maker's downloadable-resources library: only the members this project calls.
using System.Globalization;

namespace DynamicResources
{
    public interface IDynamicResourceResolver
    {
        string GetResource( string resourceId, string defaultValue );
    }

    /// <summary>
    /// Looks a resource up for a culture, then for each of its parent cultures ("de-DE", then
    /// "de"), and falls back to the caller's default.
    /// </summary>
    public class DynamicResourceResolver : IDynamicResourceResolver
    {
        private readonly IResourceRepository _repository;
        private readonly CultureInfo _culture;

        public DynamicResourceResolver( IResourceRepository repository, CultureInfo culture )
        {
            _repository = repository;
            _culture = culture;
        }

        public string GetResource( string resourceId, string defaultValue )
        {
            for( var culture = _culture; culture != null && !culture.Equals( CultureInfo.InvariantCulture ); culture = culture.Parent )
            {
                var resources = _repository.GetResources( culture.Name );
                if( resources != null && resources.TryGetValue( resourceId, out var value ) )
                {
                    return value;
                }
            }

            return defaultValue;
        }
    }
}
