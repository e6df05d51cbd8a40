/*
 * An ICommand that saves its parameter's text to a file the user picks. Execute opens the wrapped
 * save dialog with a license-file filter and writes parameter.ToString() through the injected
 * writer. If the write throws, it calls the injected error callback instead. The dialog, writer
 * and callback all come from the constructor, which rejects nulls.
 */
using System;
using System.Windows.Input;
using SnagitCommonDotNet.OfflineActivation.Wrappers;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.OfflineActivation.ViewModels
{
    public class SaveAsCommand : ICommand
    {
        private readonly ISaveFileDialogWrapper saveFileDialogWrapper;
        private readonly WriteAllTextFunction writeAllTextFunction;
        private readonly ShowDialogFunction showDialogFunction;

        public event EventHandler CanExecuteChanged;

        protected virtual void OnCanExecuteChanged(object sender, EventArgs e)
        {
            CanExecuteChanged?.Invoke(sender, e);
        }

        public SaveAsCommand(ISaveFileDialogWrapper saveFileDialogWrapper, WriteAllTextFunction writeAllTextFunction, ShowDialogFunction showDialogFunction)
        {
            this.saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            this.writeAllTextFunction = writeAllTextFunction ?? throw new ArgumentNullException(nameof(writeAllTextFunction));
            this.showDialogFunction = showDialogFunction ?? throw new ArgumentNullException(nameof(showDialogFunction));
        }
        /// <summary>
        /// Always executable; CanExecuteChanged fires only when a subclass calls
        /// OnCanExecuteChanged.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // A null parameter throws before any dialog opens.
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            saveFileDialogWrapper.CreateFileDialog();
            // The pattern "*.lic" is formatted into the localized filter text.
            saveFileDialogWrapper.Filter = string.Format(Resources.IDS_License_Save_As_Filter, "*.lic");
            // If the user cancels, nothing is written and no error is shown.
            if(saveFileDialogWrapper.ShowDialog())
            {
                try
                {
                    writeAllTextFunction(saveFileDialogWrapper.FileName, parameter.ToString());
                }
                catch
                {
                    // Every exception from the write ends up here; the callback reports it and
                    // nothing reaches the caller.
                    showDialogFunction();
                }
            }
        }
    }
}
