using System;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    internal sealed class EnvironmentWrapper : IEnvironment
    {
        public string GetFolderPath( Environment.SpecialFolder specialFolder )
        {
            return Environment.GetFolderPath( specialFolder );
        }

        public string ExpandEnvironmentVariables( string name )
        {
            return Environment.ExpandEnvironmentVariables( name );
        }

        public string GetEnvironmentVariable( string name, EnvironmentVariableTarget target )
        {
            return Environment.GetEnvironmentVariable( name, target );
        }
    }
}
