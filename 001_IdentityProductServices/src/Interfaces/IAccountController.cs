/*
 * Declares the account operations the rest of the program calls: sign-in, refresh and sign-out,
 * token and profile access, caching and restoring the profile, sending keys and polling for them,
 * surveys, choosing the server, and showing or hiding windows. Token, window and server choices
 * use enum types reached through AccountController.
 */
namespace Identity.Product.Services.Interfaces {
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using Identity.Product.Services.Model;
    using Identity.Product.UI.Controls;

    [SuppressMessage("ReSharper", "UnusedMemberInSuper.Global")]
    public interface IAccountController {
        UserProfile ProfileData { get; }
        void CacheUserProfile();
        Token GetFullAccessToken();
        Task GetSurveysWantedAsync();
        Task<bool> SendSurveyAsync(bool optUserIntoEmailMarketing);
        /// <summary>
        /// Picks which stored token string to return using AccountController.TokenEnum.
        /// </summary>
        string GetToken(AccountController.TokenEnum token);
        bool HasAccount();
        void HideWindow(AccountController.WindowEnum wnd);
        void SetSignInControl(SignInControl signInControl);
        bool IsOffline();
        bool IsSignedIn();
        Task SendKeyAsync();
        Task KeyPollingAsync();
        Task RefreshSignInAsync();
        void RestoreUserProfileFromCache();
        string SelectFromItems(IList<string> items, string label);
        void SetServerEnvironment(AccountController.ServerEnum server);
        void ShowKeyNotFound();
        void ShowWindow(AccountController.WindowEnum wnd);
        void ShowTrialReminderWindowNoPolling();
        void SignInAsync();
        bool SignInNeedsRefresh();
        bool SignOut(bool signOutOfBrowser);
        Task CompleteAuthenticationAsync(string authCode);
    }
}
