/*
 * Declares identity operations: reading the signed-in user's name, email and picture URL, starting
 * sign-in, and posting or checking survey answers.
 */
namespace SnagitCommonDotNet.IdentityIntegration
{
  public interface IObsaDexIdentityWrapperController
  {
    /// <summary>
    /// When the caller omits the last argument, the user is opted into email marketing.
    /// </summary>
    bool PostSurveyAnswer(string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing = true);

    bool HasSurveyAnswer(string surveyId);

    string GetUserFullName { get; }

    string GetUserEmail { get; }

    string GetUserProfilePictureUrl { get; }

    bool IsSignedIn { get; }

    void SignInAsync();

    // Refusing to complete the trial //
    void RefuseTrialSurveyCompletion();

  }
}
