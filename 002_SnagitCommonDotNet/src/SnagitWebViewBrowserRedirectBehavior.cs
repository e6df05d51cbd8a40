/*
 * Points a SnagitWebView at an asset store page and intercepts links that use a custom scheme. The
 * view's Source is the asset store base URI with DocumentPath appended, applied on Loaded and
 * again whenever DocumentPath changes after the view has loaded. Navigations using the
 * "techsmsnagit" scheme are cancelled, LearnMoreCommand runs, and the link's host is passed to a
 * redirect service resolved from the dependency container.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using Microsoft.Web.WebView2.Core;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Web;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet
{
   public class SnagitWebViewBrowserRedirectBehavior : Behavior<SnagitWebView>
   {
      private static readonly string TechsmSnagitScheme = "techsmsnagit";
      public static readonly DependencyProperty DocumentPathProperty =
         DependencyProperty.Register("DocumentPath", typeof(string), typeof(SnagitWebViewBrowserRedirectBehavior),
            new PropertyMetadata(null, OnDocumentPathChange));

      public static readonly DependencyProperty LearnMoreCommandProperty =
         DependencyProperty.Register(nameof(LearnMoreCommand), typeof(ICommand), typeof(SnagitWebViewBrowserRedirectBehavior),
            new PropertyMetadata(null));

      protected override void OnAttached()
      {
         AssociatedObject.NavigationStarting += OnWebViewNavigationStarting;
         AssociatedObject.Loaded += OnLoaded;
      }

      protected override void OnDetaching()
      {
         AssociatedObject.NavigationStarting -= OnWebViewNavigationStarting;
      }

      private void OnLoaded(object sender, RoutedEventArgs e)
      {
         if(!String.IsNullOrEmpty(DocumentPath))
         {
            // The URI is built by string concatenation, so DocumentPath follows the base URI text
            // directly with no separator added.
            AssociatedObject.Source = new Uri(AssetStoreUri.GetUri().ToString() + DocumentPath);
         }
      }

      public string DocumentPath
      {
         get => (string)GetValue(DocumentPathProperty);
         set => SetValue(DocumentPathProperty, value);
      }

      private static void OnDocumentPathChange(object sender, DependencyPropertyChangedEventArgs e)
      {
         ((SnagitWebViewBrowserRedirectBehavior)sender).DependencyPropertyChanged();
      }

      private void DependencyPropertyChanged()
      {
         // Changes made before attach or before load are skipped here; OnLoaded applies the
         // current DocumentPath once the view loads.
         if(AssociatedObject != null && AssociatedObject.IsLoaded)
         {
            AssociatedObject.Source = new Uri(AssetStoreUri.GetUri().ToString() + DocumentPath);
         }
      }

      public ICommand LearnMoreCommand
      {
         get { return (ICommand)GetValue(LearnMoreCommandProperty); }
         set { SetValue(LearnMoreCommandProperty, value); }
      }

      private void OnWebViewNavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
      {
         var url = new Uri(e.Uri);
         if(url.Scheme == TechsmSnagitScheme)
         {
            // Cancelling keeps the view on its current page instead of trying to load the
            // custom-scheme URL.
            e.Cancel = true;
            LearnMoreCommand?.Execute(null);
            var redirect = DependencyContainer.Resolve<IRedirect>();
            redirect?.LaunchHelpRedirect(url.Host);
         }
      }
   }
}
