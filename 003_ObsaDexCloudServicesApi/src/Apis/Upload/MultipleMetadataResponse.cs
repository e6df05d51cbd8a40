/*
 * A single batch search result, carrying its own status next to its metadata.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
  public class MultipleMetadataResponse
  {
    public MetadataResponse Result { get; set; }

    public BatchItemResultStatusEnum StatusCode { get; set; }
  }
}
