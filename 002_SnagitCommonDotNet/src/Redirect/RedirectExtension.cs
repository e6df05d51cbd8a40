using System;
using System.Windows.Markup;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.Logging;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Redirect
{
    /// <summary> A markup extension class that sets a RelayCommand to launch a redirect </summary>
    [MarkupExtensionReturnType(typeof(RelayCommand))]
    public class RedirectExtension : MarkupExtension
    {
        /// <summary> Gets or sets the redirect to launch </summary>
        public string Target { get; set; }

        /// <summary> Ctor </summary>
        public RedirectExtension() {}

        /// <summary> Ctor </summary>
        /// <param name="target">The redirect to launch</param>
        public RedirectExtension(string target)
        {
            // This constructor allows the positional XAML form, where the identifier is written
            // directly inside the braces.
            Target = target;
        }

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Resolution is deferred to execution, so the extension can be parsed before the
            // container is set up.
            return new RelayCommand(() => Execute());
        }

        private void Execute()
        {
            var redirect = DependencyContainer.Resolve<IRedirect>();
            // A missing redirect service makes the command a silent no-op. Target is read at
            // execution time, so a later change to it still applies.
            redirect?.LaunchRedirect(Target);
        }
    }
}
