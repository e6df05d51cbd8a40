/*
 * Decides whether to show a survey window after first run, after the trial welcome, or on sign-in.
 * The decision rests on a registry flag and on whether every loaded question is still unanswered
 * and unskipped. Each collaborator comes from the constructor or, when that field is null as with
 * the parameterless constructor, is resolved from the dependency container on each read. Sign-in
 * syncs survey answers and force-closes an open survey window that should no longer show. Closing
 * the parent window also closes it.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Survey;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;
using Unity;
using Application = System.Windows.Application;

namespace SnagitCommonDotNet.IdentityIntegration;

public class IdentitySignInContext : IIdentitySignInContextInterop
{
    /// <summary>
    /// Constructor chosen by the container; every collaborator is then resolved on demand.
    /// </summary>
    [InjectionConstructor]
    public IdentitySignInContext()
    {
    }

    public IdentitySignInContext(ISurveyPersistence surveyPersistence, IParentWindowWrapper parentWindowWrapper,
                                 ILicensingWrapperController licensingController, ISurveyLoader surveyLoader,
                                 ISurveyWindowVm surveyWindowVm, IRegistryConfig registry)
    {
        _surveyPersistence = surveyPersistence;
        _parentWindowWrapper = parentWindowWrapper;
        _parentWindowWrapper.WindowBeforeClosing += OnParentWindowWrapperOnWindowBeforeClosing;
        _licensingController = licensingController;
        _surveyLoader = surveyLoader;
        _registryConfig = registry;

        CurSurveyWindowVm = surveyWindowVm;
    }

    /// <summary>
    /// Records sign-in on this object and on the current survey model, then syncs answers. It
    /// closes an open survey window when AllowSurvey is off or any question is now answered or
    /// skipped.
    /// </summary>
    public void OnSignedIn()
    {
        this.IsSignedIn = true;
        if (CurSurveyWindowVm != null)
        {
            CurSurveyWindowVm.IsSignedIn = this.IsSignedIn;
        }

        SurveyPersistence.SyncToRemote();

        bool showSurvey = ShouldShowSurvey();
        if (CurSurveyWindowVm != null && showSurvey == false)
        {
            //close survey window
            CloseCurrentSurveyWindow();
        }
    }

    public void OnTrialWelcomeComplete(bool isRegistered)
    {
        HandleSurveyDisplay(isRegistered);
    }

    public void OnFirstRun(bool isRegistered)
    {
        HandleSurveyDisplay(isRegistered);
    }

    private void HandleSurveyDisplay(bool isRegistered)
    {
        // Trial mode is the inverse of isRegistered and selects the survey set; the loaded
        // questions serve both the check and the window.
        bool isTrialMode = !isRegistered;

        var questions = SurveyLoader.LoadSurveys(SurveyFileName, isTrialMode);

        if (ShouldShowSurvey(questions, isTrialMode) == false)
        {
            return;
        }

        CurSurveyWindowVm = SurveyWindowVm;

        var parentWindowWrapper = ParentWindowWrapper;
        if (CurSurveyWindowVm == null || parentWindowWrapper == null)
        {
            return;
        }

        CurSurveyWindowVm.TrialMode = isTrialMode;
        CurSurveyWindowVm.IsSignedIn = this.IsSignedIn;
        CurSurveyWindowVm.SurveyQuestions = questions;
        // Saving the registration key type to the cloud is allowed only for a single-user license.
        CurSurveyWindowVm.CanSaveRegKeyTypeToCloud = LicensingController.GetLicenseInfo().LicenseType == LicenseType.LicenseSingleUser;
        // The in-progress flag is true only during ShowWindow, and the model is cleared afterwards
        // so the next display resolves a new one.
        _isSurveyInProgress = true;

        CurSurveyWindowVm.ShowWindow(parentWindowWrapper.Handle);
        _isSurveyInProgress = false;
        CurSurveyWindowVm = null; // Explicitly throw away VM now that survey is done
    }

    /// <summary>
    /// Shows only when AllowSurvey is on and every question is neither answered nor skipped. A null
    /// or empty set also counts as showable. Without questions, the non-trial set is loaded.
    /// </summary>
    private bool ShouldShowSurvey(Survey.Model.Survey[] questions = null, bool isTrialMode = false)
    {
        bool allowSurvey = RegistryConfig.GetValue(BoolItem.AllowSurvey);

        if (allowSurvey == false)
        {
            return false;
        }

        if (questions == null)
        {
            questions = SurveyLoader.LoadSurveys(SurveyFileName, isTrialMode);
        }

        ISurveyPersistence surveyPersistence = SurveyPersistence;

        return questions?.All(x => !surveyPersistence.IsQuestionAnswered(x.Id) && !surveyPersistence.IsQuestionSkipped(x.Id)) != false;
    }

    private bool IsSignedIn { get; set; }

    public bool IsSurveyInProgress() => _isSurveyInProgress;

    private void OnParentWindowWrapperOnWindowBeforeClosing(object sender, EventArgs e) => CloseCurrentSurveyWindow();

    private void CloseCurrentSurveyWindow()
    {
        SurveyWindow window = Application.Current?.Windows.OfType<SurveyWindow>().FirstOrDefault();
        window?.CloseForced();
    }

    /// <summary>
    /// Without an injected wrapper, each read resolves one and subscribes to its closing event.
    /// </summary>
    private IParentWindowWrapper ParentWindowWrapper
    {
        get
        {
            IParentWindowWrapper wrapper = _parentWindowWrapper;
            if (wrapper != null)
            {
                return wrapper;
            }

            IParentWindowWrapper parentWindowWrapper =
                Dependency.DependencyContainer.Resolve<IParentWindowWrapper>();
            parentWindowWrapper.WindowBeforeClosing += OnParentWindowWrapperOnWindowBeforeClosing;
            return parentWindowWrapper;
        }
    }

    private ILicensingWrapperController LicensingController => _licensingController ?? Dependency.DependencyContainer.Resolve<ILicensingWrapperController>();
    private ISurveyLoader SurveyLoader => _surveyLoader ?? Dependency.DependencyContainer.Resolve<ISurveyLoader>();
    private ISurveyPersistence SurveyPersistence => _surveyPersistence ?? Dependency.DependencyContainer.Resolve<ISurveyPersistence>();
    private ISurveyWindowVm CurSurveyWindowVm { get; set; }
    private ISurveyWindowVm SurveyWindowVm => CurSurveyWindowVm ?? Dependency.DependencyContainer.Resolve<ISurveyWindowVm>();
    private IRegistryConfig RegistryConfig => _registryConfig ?? Dependency.DependencyContainer.Resolve<IRegistryConfig>();

    private readonly ISurveyPersistence _surveyPersistence;
    private readonly IParentWindowWrapper _parentWindowWrapper;
    private readonly ILicensingWrapperController _licensingController;
    private readonly ISurveyLoader _surveyLoader;
    private readonly IRegistryConfig _registryConfig;
    private bool _isSurveyInProgress;

    /// <summary>
    /// The survey set shipped in the "resources" folder next to this assembly.
    /// </summary>
    private const string SurveyFileName = "surveys.json";
}
