/*
 * Holds optional settings that StorageClientFactory copies onto each client it creates; both
 * properties default to null.
 */
using ObsaDex.CloudServices.Api.MultiplexingHint;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    public class StorageClientConfig
    {
        public IMultiplexingHint MultiplexingHint { get; set; }

        public string SharedStorageId { get; set; }
    }
}
