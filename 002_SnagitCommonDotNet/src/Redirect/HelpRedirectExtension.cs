using System;
using System.Windows.Markup;
using SnagitCommonDotNet.Registry;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.Logging;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Redirect
{
    /// <summary> A markup extension class that sets a RelayCommand to launch a help redirect </summary>
    [MarkupExtensionReturnType(typeof(RelayCommand))]
    public class HelpRedirectExtension : MarkupExtension
    {
        /// <summary> Gets or sets the help redirect to launch </summary>
        public string Target { get; set; }

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The help page is looked up only when the command runs, not when the XAML loads, so
            // the container may be filled after parsing.
            return new RelayCommand(() => Execute());
        }

        private void Execute()
        {
            var redirect = DependencyContainer.Resolve<IRedirect>();
            // If no redirect service is registered the command does nothing, and no error is
            // raised.
            redirect?.LaunchHelpRedirect(Target);
        }
    }
}
