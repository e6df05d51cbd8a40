using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Loads and saves a settings file in the major-version settings folder.
    /// </summary>
    public interface ISettingsSerializer<T>
    {
        T MigrateAndDeserialize( string fileName,
                                 Action<T> migrationLogic = null,
                                 IReadOnlyCollection<string> oldFileNames = null,
                                 Action<string> modifyFileAfterMigrateAction = null );

        bool Serialize( string fileName, T objectToSerialize );
    }
}
