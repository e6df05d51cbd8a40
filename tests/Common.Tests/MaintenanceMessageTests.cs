using System;
using System.Globalization;
using System.IO;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Utilities.Wrappers;
using Xunit;

namespace Common.Tests
{
    // The permitter records each URL it permits in the maintenance cache, a file under ProgramData:
    // here ProgramData is a folder of this test, removed afterwards.
    public class MaintenanceMessageTests : IDisposable
    {
        private sealed class ProgramData : IEnvironment
        {
            public readonly string Folder = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() );

            public string GetFolderPath( Environment.SpecialFolder specialFolder ) => Folder;
            public string ExpandEnvironmentVariables( string name ) => throw new NotSupportedException();
            public string GetEnvironmentVariable( string name, EnvironmentVariableTarget target ) => throw new NotSupportedException();
        }

        private readonly ProgramData _programData = new ProgramData();

        public MaintenanceMessageTests()
        {
            SnagitCommonDotNet.Utilities.DependencyInjection.Initialize();
            Dependency.DependencyContainer.RegisterInstance<IEnvironment>( _programData );
            Directory.CreateDirectory( Path.Combine( _programData.Folder, "ObsaDex", "Snagit 22" ) );
        }

        public void Dispose() => Directory.Delete( _programData.Folder, true );

        private static bool IsDue( LicenseType type, string expiry, string url = "https://host/m1" ) =>
            MaintenanceMessagePermitter.CanShowMessage( new SnagitLicenseInfo { LicenseType = type, MaintID = "M1", MaintExpirationDate = expiry, MaintenanceWebViewUrl = url } );

        [Fact]
        public void ExpiryMessageIsDueFromTheLicenceDataOncePerUrl()
        {
            string Day( int offset ) => DateTime.Today.AddDays( offset ).ToString( "yyyy-MM-dd", CultureInfo.InvariantCulture );

            Assert.True( IsDue( LicenseType.LicenseSingleUser, Day( -1 ) ) );
            Assert.False( IsDue( LicenseType.LicenseMultiUser, Day( 0 ), "https://host/m2" ) );
            // A date that can't be read doesn't count as maintenance in force.
            Assert.True( IsDue( LicenseType.LicenseSingleUser, "soon", "https://host/m2" ) );
            // A trial has no maintenance to expire.
            Assert.False( IsDue( LicenseType.LicenseEval, Day( -1 ), "https://host/m3" ) );
            // The message was shown for this URL: it isn't shown again.
            Assert.False( IsDue( LicenseType.LicenseSingleUser, Day( -1 ) ) );
        }
    }
}
