/*
 * Opens the Windows advanced file association UI for the ProgID "Snagit." followed by this
 * assembly's major version.
 */
using System.Reflection;
using Microsoft.Win32;

namespace SnagitCommonDotNet.Utilities
{
        public class FileAssociations
        {
            public static void ShowFileAssociationsDialog()
            {
                var progId = Assembly.GetExecutingAssembly().GetName().Version.Major;

                var classInstance = new ApplicationAssociationRegistrationUI();
                var interfaceInstance = (IApplicationAssociationRegistrationUI)classInstance;

                interfaceInstance.LaunchAdvancedAssociationUI($"Snagit.{progId}");
            }
        }
}
