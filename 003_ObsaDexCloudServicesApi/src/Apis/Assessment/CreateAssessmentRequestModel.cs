/*
 * Request fields for creating an assessment from stored media, with a title, an email, share and
 * embed URLs and a required identity flag.
 */
namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class CreateAssessmentRequestModel
   {
      public string StorageMediaId { get; set; }
      public string Title { get; set; }
      public string Email { get; set; }
      public bool GatherViewersIdentity { get; set; }
      public string ShareUrl { get; set; }
      public string EmbedUrl { get; set; }
   }
}
