namespace SnagitCommonDotNet.Outputs.Dialogs
{
    /// <summary>
    /// What to do when the uninstall output dialog is shown.
    /// 
    /// If user selects UninstallAndRestart, copy over any character files while the Output Manager
    /// is in-process since we inherently by restarting we close it out after the uninstall.
    /// </summary>
    public enum UninstallOutputDialogResult
    {
        /// <summary>
        /// On UninstallAndRestart, copy needed files before the restart closes the Output Manager.
        /// </summary>
        Cancel,
        Uninstall,
        UninstallAndRestart,
    }
}
