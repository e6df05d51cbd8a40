/*
 * Declares callbacks for sign-in, first-run and trial-welcome events, plus a query asking whether
 * a survey is running.
 */
namespace SnagitCommonDotNet.IdentityIntegration
{
  public interface IIdentitySignInContextInterop
  {
    void OnSignedIn();

    void OnTrialWelcomeComplete(bool isRegistered);

    void OnFirstRun(bool isRegistered);

    bool IsSurveyInProgress();
  }
}
