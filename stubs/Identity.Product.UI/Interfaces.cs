// Stand-in for the maker's identity UI library: only the interfaces and enums this project calls.
using System;
using System.Windows.Media;

namespace Identity.Product.UI.Interfaces
{
    public enum WindowType { Account, Identity, BrandedMessage, ItemSelection }

    public enum Outcome { Cancel, Abort, Error }

    public enum UnlockContext { UserEntered, KeyPolling, ForceUnlock }

    public enum ContentType { }

    public enum AssistanceType { }

    public interface IConnection
    {
        bool Available();
    }

    public interface IContent
    {
        string Headline { get; set; }
        string BodyText { get; set; }
        ImageSource Image { get; set; }
        bool ImageAboveHeadline { get; set; }
    }

    public interface IContentProvider
    {
        IContent GetContent(ContentType contentType);
        Uri GetHelpLink(AssistanceType linkType);
        Uri GetSignInLink();
        Uri GetSignOutLink();
        Uri GetRedirectLink();
        Uri GetSignOutRedirectLink();
        Uri GetUpgradeCenterLink();
        Uri GetPreviousVersionDownloadLink();
    }

    public interface IUserAction
    {
        void Purchase();
        void ShowMyAccount();
        void Subscribe();
        void ContactUs();
        void LostKey();
        void GiveFeedback();
    }

    public interface IUnlocker
    {
        bool UnlockThreadSafe(string key, UnlockContext unlockContext);
    }

    public interface ITrialManager
    {
        bool TrialReset();
        bool ExtendTrial();
        void OnTrialWelcomeComplete();
    }

    /// <summary>
    /// One host object that buys, unlocks and runs the trial.
    /// </summary>
    public interface IProductAction : IUserAction, IUnlocker, ITrialManager
    {
    }

    public interface IAccountListener
    {
        void OnSignedIn();
        void OnSignedOut();
        void OnSignInCanceled();
        void OnSignInRefused();
        void OnSignInError(string message);
        void OnSignInAuthenticated();
        void OnScopeMismatch(bool missingScope, bool prohibitedScope);
        void OnSurveysReceived();
    }

    public interface IAccountControllerImpl
    {
    }

    public interface IWindow
    {
        event EventHandler Closed;
        object ViewModel { get; set; }
        IntPtr ParentHwnd { get; set; }
        Outcome ModalResult { get; set; }
        void Shutdown();
        bool ShowModal();
    }

    public interface IWindowFactory
    {
        IWindow GetWindow(WindowType windowType);
    }
}

namespace Identity.Product.UI.Interfaces.Window
{
    public interface IAccount : IWindow
    {
        void ShowModeless();
    }

    public interface IIdentity : IWindow
    {
        void InvokeOnMainThread(Action action);
        void Update(bool signedIn, bool trialExpired, string displayName, string email, string pictureUrl);
        void UpdateTrial(int trialLength, int daysLeft, bool isExtended, bool expired);
    }

    public interface IMessage : IWindow
    {
    }

    public interface ISelection : IWindow
    {
        string SelectedItem { get; }
    }
}
