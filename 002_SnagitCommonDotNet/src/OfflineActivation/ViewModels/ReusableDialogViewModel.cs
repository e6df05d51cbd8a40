/*
 * Declares two delegate types. WriteAllTextFunction has the same signature as File.WriteAllText,
 * so that method can be passed where one is expected.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.DataTypes;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.OfflineActivation.ViewModels
{
  public delegate void ShowDialogFunction();
  public delegate void WriteAllTextFunction(string path, string contents);
}
