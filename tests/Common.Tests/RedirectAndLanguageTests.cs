using System.Globalization;
using System.Linq;
using System.Threading;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Redirect;
using Xunit;

namespace Common.Tests
{
    public class RedirectAndLanguageTests
    {
        private sealed class Environment : IServerEnvironmentManager
        {
            public ServerEnvironment Value;

            public ServerEnvironment GetServerEnvironment() => Value;

            public void SetServerEnvironment( ServerEnvironment serverEnvironment ) => Value = serverEnvironment;
        }

        private static IRedirectUrl Redirect( ServerEnvironment environment, string uiCulture )
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo( uiCulture );
            return new RedirectUrl( new SupportedLanguageProvider(), new Environment { Value = environment } );
        }

        [Fact]
        public void RedirectUrlGoesToTheHostOfTheServerEnvironment()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Assert.Equal( "https://www.obsadex.com/redirect.aspx?target=sh32zgiwtqm1&app=snagit&version=deu&release=22.1.0.20078",
                    Redirect( ServerEnvironment.Live, "de-DE" ).FromTarget( Redirects.HelpPreset ).AbsoluteUri );
                Assert.Equal( new[] { "www.dev.obsadex.com", "www.stage.obsadex.com", "www.obsadex.com" },
                    new[] { ServerEnvironment.Dev, ServerEnvironment.Stage, (ServerEnvironment)7 }.Select( e => Redirect( e, "en-US" ).FromTarget( "t" ).Host ) );
                Assert.Contains( "&version=20&", Redirect( ServerEnvironment.Live, "ko-KR" ).FromTarget( "t" ).Query );
                Assert.Null( Redirect( ServerEnvironment.Live, "en-US" ).FromTarget( " " ) );
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void SupportedLanguagesHaveThreeLetterCodes()
        {
            var languages = new SupportedLanguageProvider();

            Assert.Equal( new[] { "en-US", "de-DE", "es-ES", "fr-FR", "ja-JP", "zh-CN" }, languages.GetSupportedLanguages().Select( c => c.Name ) );
            Assert.Equal( new[] { "enu", "deu", "esp", "fra", "jpn", "" }, new[] { "en", "de", "es", "fr", "ja", "ko" }.Select( languages.GetTwoToThreeLetterCodeMapping ) );
            Assert.Equal( new[] { "fr-FR" }, new SupportedLanguageProvider( new[] { "fr-FR" } ).GetSupportedLanguages().Select( c => c.Name ) );
            Assert.Equal( 6, new SupportedLanguageProvider( new string[0] ).GetSupportedLanguages().Count() );
        }
    }
}
