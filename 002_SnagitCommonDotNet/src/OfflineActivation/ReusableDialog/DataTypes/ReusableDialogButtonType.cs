/*
 * Identifies the dialog buttons, with None as 0 meaning no button.
 */
namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.DataTypes
{
  public enum ReusableDialogButtonType
  {
    None = 0,
    PrimaryButton,
    SecondaryButton,
    ThirdButton
  }
}
