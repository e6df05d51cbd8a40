/*
 * Shows a survey window bound to its view model and lets code close it through CloseForced, which
 * raises ClosingForced before closing.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace SnagitCommonDotNet.Survey
{
    public partial class SurveyWindow : Window
    {
        bool _forceClosing = false;

        public event EventHandler ClosingForced;

        public SurveyWindow(SurveyWindowVm viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            Closing += SurveyWindow_Closing;
        }

        public void CloseForced()
        {
            // The flag must be set before Close, because Close raises Closing and the handler
            // reads the flag there. The flag is never reset.
            _forceClosing = true;
            ClosingForced?.Invoke(this, System.EventArgs.Empty);
            this.Close();
        }

        private void SurveyWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_forceClosing)
            {
                // Allow them to close the window.
                e.Cancel = false;
            }
        }
    }
}
