using System;
using System.Globalization;
using SnagitCommonDotNet.Licensing;
using Xunit;

namespace Common.Tests
{
    public class MaintenanceMessageTests
    {
        private static bool IsDue( LicenseType type, string expiry ) =>
            MaintenanceMessagePermitter.CanShowMessage( new SnagitLicenseInfo { LicenseType = type, MaintID = "M1", MaintExpirationDate = expiry } );

        [Fact]
        public void ExpiryMessageIsDueFromTheLicenceData()
        {
            string Day( int offset ) => DateTime.Today.AddDays( offset ).ToString( "yyyy-MM-dd", CultureInfo.InvariantCulture );

            Assert.True( IsDue( LicenseType.LicenseSingleUser, Day( -1 ) ) );
            Assert.False( IsDue( LicenseType.LicenseMultiUser, Day( 0 ) ) );
            // A date that can't be read doesn't count as maintenance in force.
            Assert.True( IsDue( LicenseType.LicenseSingleUser, "soon" ) );
            // A trial has no maintenance to expire.
            Assert.False( IsDue( LicenseType.LicenseEval, Day( -1 ) ) );
        }
    }
}
