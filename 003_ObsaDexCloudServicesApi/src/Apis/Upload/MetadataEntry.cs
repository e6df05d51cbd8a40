/*
 * One name and value pair of file metadata, stored as strings.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
  public class MetadataEntry
  {
    public string Name { get; set; }

    public string Value { get; set; }
  }
}
