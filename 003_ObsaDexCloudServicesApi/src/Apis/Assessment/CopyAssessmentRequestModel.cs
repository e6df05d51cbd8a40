/*
 * Request fields for copying an assessment; the nullable GatherViewersIdentity can stay unset,
 * unlike in the create request.
 */
namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class CopyAssessmentRequestModel
   {
      public string StorageMediaId { get; set; }
      public string ShareUrl { get; set; }
      public string EmbedUrl { get; set; }
      public string Title { get; set; }
      public bool? GatherViewersIdentity { get; set; }
   }
}
