/*
 * Gives a server Uri, either for a chosen ServerEnum value or from settings.
 */
namespace Identity.Product.Services.Interfaces {
    using System;

    public interface IServerUri {
        Uri GetUri(AccountController.ServerEnum server);
        Uri GetServerUriFromSettings();
    }
}
