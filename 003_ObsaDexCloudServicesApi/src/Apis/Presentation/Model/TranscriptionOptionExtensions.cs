using System.Security.Cryptography.X509Certificates;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public static class TranscriptionOptionExtensions
    {
        /// <summary>
        /// Converts the enum into a string that can be posted to the Present Admin API.
        /// </summary>
        public static string GetApiStringValue(this TranscriptionOption transcriptionOption)
        {
            // Returns the member name as declared, so renaming a member changes the posted value.
            return transcriptionOption.ToString();
        }
    }
}
