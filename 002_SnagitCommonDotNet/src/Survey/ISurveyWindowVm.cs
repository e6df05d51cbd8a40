/*
 * View model for the survey window: state flags, the loaded questions and bindable Save,
 * SignInToSave and Skip commands. ShowWindow takes the parent as a native handle, and
 * SaveResponses treats responses as not skipped unless told otherwise.
 */
using SnagitCommonDotNet.Survey.Model;
using System.Windows.Input;

namespace SnagitCommonDotNet.Survey
{
    public interface ISurveyWindowVm
    {
        bool UseOneClick { get; set; }

        bool TrialMode { get; set; }

        bool IsSignedIn { get; set; }

        bool CanSaveRegKeyTypeToCloud { get; set; }

        Model.Survey[] SurveyQuestions { get; set; }

        ICommand SaveCommand { get; }

        ICommand SignInToSaveCommand { get; }

        ICommand SkipCommand { get; }
        
        void ShowWindow(nint parent);

        void SaveResponses(bool isSkipped = false);
    }
}
