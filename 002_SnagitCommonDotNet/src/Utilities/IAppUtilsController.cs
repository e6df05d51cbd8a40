/*
 * Seven parameterless bool queries about application state, such as beta, limited mode,
 * auto-update and native child windows.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface IAppUtilsController
    {
        bool IsBetaActive();
        bool IsCaptureActive();
        bool LimitedModeOnAndNotExpired();
        bool AllowRegistrationDialog();
        bool AllowAutoUpdateSupport();
        bool IsHidden();
        bool IsNativeChildWindowOpen();
    }
}
