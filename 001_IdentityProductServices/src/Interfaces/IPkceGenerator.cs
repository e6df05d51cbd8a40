/*
 * Makes PKCE values: a code verifier, the code challenge built from it, and the current pair.
 */
namespace Identity.Product.Services.Interfaces
{
    public interface IPkceGenerator
    {
        string CurrentCodeVerifier { get; }
        string CurrentCodeChallenge { get; }
        string GetCodeVerifier();
        string GetCodeChallenge(string codeVerifier);
    }
}
