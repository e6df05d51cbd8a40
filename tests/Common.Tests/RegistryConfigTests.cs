using System;
using System.IO;
using Microsoft.Win32;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Registry;
using Xunit;

namespace Common.Tests
{
    // Mono keeps the registry in files: HKLM goes to a folder of this run, HKCU to the user's store,
    // and both version keys are made and removed here as the installer would. The key is named with
    // the library's trailing backslash: Mono caches keys by the name they were opened with.
    public class RegistryConfigTests : IDisposable
    {
        private const string VersionKey = @"Software\ObsaDex\SnagIt\22\";

        private readonly IRegistryConfig _config =
            Library.Make<IRegistryConfig>( "Registry.RegistryConfigImpl", Library.Make<IRegistryKeyWrapper>( "Registry.RegistryKeyWrapper" ) );

        public RegistryConfigTests()
        {
            Environment.SetEnvironmentVariable( "MONO_REGISTRY_PATH", Path.Combine( Path.GetTempPath(), "Common.Tests.registry" ) );
            Dispose();
            Registry.CurrentUser.CreateSubKey( VersionKey ).Dispose();
            Registry.LocalMachine.CreateSubKey( VersionKey ).Dispose();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree( VersionKey, false );
            Registry.LocalMachine.DeleteSubKeyTree( VersionKey, false );
        }

        [Fact]
        public void MissingValuesGiveTheItemDefaults()
        {
            Assert.True( _config.GetValue( BoolItem.AllowOutputManager ) );
            Assert.Equal( (int)ServerEnvironment.Live, _config.GetValue( IntItem.ServerEnvironment ) );
            Assert.Equal( string.Empty, _config.GetValue( StringItem.AccessoryInstallPath ) );
        }

        [Fact]
        public void UserItemsAreWrittenToHkcuAndPolicyItemsReadOnlyFromHklm()
        {
            _config.SetValue( BoolItem.EmailOutputOptionsUseHtml, true );
            Assert.True( _config.GetValue( BoolItem.EmailOutputOptionsUseHtml ) );
            Assert.Equal( 1, Registry.CurrentUser.OpenSubKey( VersionKey ).GetValue( "UseHTMLClipboard" ) );

            Registry.CurrentUser.OpenSubKey( VersionKey, true ).SetValue( "AllowOutputManager", 0, RegistryValueKind.DWord );
            Assert.True( _config.GetValue( BoolItem.AllowOutputManager ) );

            _config.SetValue( BoolItem.AllowOutputManager, false );
            Assert.False( _config.GetValue( BoolItem.AllowOutputManager ) );
            Assert.Equal( 0, Registry.LocalMachine.OpenSubKey( VersionKey ).GetValue( "AllowOutputManager" ) );
        }

        [Fact]
        public void ReadOnlyItemsAreNotWritten()
        {
            _config.SetValue( IntItem.CaptureCount, 5 );

            Assert.Equal( 0, _config.GetValue( IntItem.CaptureCount ) );
            Assert.Null( Registry.CurrentUser.OpenSubKey( VersionKey ).GetValue( "CaptureCount" ) );
        }
    }
}
