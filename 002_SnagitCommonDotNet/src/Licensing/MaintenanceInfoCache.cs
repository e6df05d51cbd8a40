using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Keeps the list as JSON in the product's folder under ProgramData; a missing folder throws to
    /// the caller.
    /// </summary>
    public class MaintenanceInfoCache : IMaintenanceInfoCache
    {
        private readonly string m_CachePath;

        public MaintenanceInfoCache(IEnvironment environment)
        {
            m_CachePath = Path.Combine(environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "ObsaDex", SnagitVersionConstants.ProductNameWithMajorVersion, "MaintenanceCache.json");
        }

        public void SerializeInfo(List<MaintenanceCacheData> data)
        {
            File.WriteAllText(m_CachePath, JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// No file yet gives an empty list.
        /// </summary>
        public List<MaintenanceCacheData> DeserializeInfo()
        {
            if (!File.Exists(m_CachePath))
                return new List<MaintenanceCacheData>();

            return JsonConvert.DeserializeObject<List<MaintenanceCacheData>>(File.ReadAllText(m_CachePath));
        }
    }
}
