using System;
using SnagitCommonDotNet.Registry;

namespace Common.Tests
{
    // Builds the library's internal classes by name, as its container does, and hands them out by the
    // public interface the host calls. Under Mono a compiled-in access to an internal member would make
    // the runtime read the library's assembly attributes, and PresentationFramework's ThemeInfo among
    // them can't be loaded there.
    internal static class Library
    {
        public static T Make<T>( string typeName, params object[] args ) =>
            (T)Activator.CreateInstance( typeof( IRegistryConfig ).Assembly.GetType( "SnagitCommonDotNet." + typeName, true ), args );
    }
}
