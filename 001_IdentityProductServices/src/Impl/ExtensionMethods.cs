/*
 * Extension methods that push model data into WPF view models. Product data fills the product view
 * model, and its nested colour set is turned into brushes. A user profile fills both the profile
 * view model and the purchase view model. Each method assigns values one by one and keeps no
 * state, so calling it again simply overwrites the view model with newer data.
 */
using System.Windows.Media;
using Identity.Product.Services.Model;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.Services.Impl
{
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Assigns language, name, icon and the uninstall flag directly, then delegates colours to
        /// the private overload; productData.ProductColors must not be null.
        /// </summary>
        public static void Copy(this ProductViewModel vm, ProductData productData)
        {
                vm.Language = productData.LanguageCode;
                vm.ProductName = productData.Name;
                vm.Icon = productData.Icon;
                vm.ShowUninstallInformation = productData.ShowUninstallInformation;
                vm.Colors.Copy(productData.ProductColors);
        }

        /// <summary>
        /// Each colour is optional. A null entry leaves the existing brush in the view model
        /// unchanged instead of clearing it, so defaults set elsewhere survive partial colour data.
        /// Color.FromRgb takes only R, G and B, so every brush built here is fully opaque whatever
        /// alpha the source holds. For example, a value with R=32, G=64, B=128 becomes an opaque
        /// SolidColorBrush of that colour.
        /// </summary>
        private static void Copy(this ProductColorsViewModel colorsViewModel, ProductData.Colors colors)
        {
            if (colors.PrimaryButtonColor != null)
            {
                var btnClr = colors.PrimaryButtonColor.Value;
                colorsViewModel.PrimaryBtnColorBrush = new SolidColorBrush(Color.FromRgb(btnClr.R, btnClr.G, btnClr.B));
            }

            if (colors.PrimaryButtonDropShadowColor != null)
            {
                var btnDropClr = colors.PrimaryButtonDropShadowColor.Value;
                colorsViewModel.PrimaryBtnDropShadowBrush = new SolidColorBrush(Color.FromRgb(btnDropClr.R, btnDropClr.G, btnDropClr.B));
            }

            if (colors.PrimaryButtonHoverColor != null)
            {
                var btnHvrClr = colors.PrimaryButtonHoverColor.Value;
                colorsViewModel.PrimaryBtnHoverColorBrush = new SolidColorBrush(Color.FromRgb(btnHvrClr.R, btnHvrClr.G, btnHvrClr.B));
            }

            if (colors.PrimaryButtonPressedColor != null)
            {
                var btnPrsdClr = colors.PrimaryButtonPressedColor.Value;
                colorsViewModel.PrimaryBtnPressedColorBrush = new SolidColorBrush(Color.FromRgb(btnPrsdClr.R, btnPrsdClr.G, btnPrsdClr.B));
            }

            if (colors.PrimaryButtonForegroundColor != null)
            {
                var btnFgndClr = colors.PrimaryButtonForegroundColor.Value;
                colorsViewModel.PrimaryBtnForegroundColorBrush = new SolidColorBrush(Color.FromRgb(btnFgndClr.R, btnFgndClr.G, btnFgndClr.B));
            }

            if (colors.TextBoxBorderColor != null)
            {
                var txtBxBrdrClr = colors.TextBoxBorderColor.Value;
                colorsViewModel.TextBoxBorderColorBrush = new SolidColorBrush(Color.FromRgb(txtBxBrdrClr.R, txtBxBrdrClr.G, txtBxBrdrClr.B));
            }

            if (colors.TextBoxBorderHoverColor != null)
            {
                var txtBxBrdrHvrClr = colors.TextBoxBorderHoverColor.Value;
                colorsViewModel.TextBoxBorderHoverColorBrush = new SolidColorBrush(Color.FromRgb(txtBxBrdrHvrClr.R, txtBxBrdrHvrClr.G, txtBxBrdrHvrClr.B));
            }

            if (colors.TextBoxBorderFocusColor != null)
            {
                var txtBxBrdrFclsClr = colors.TextBoxBorderFocusColor.Value;
                colorsViewModel.TextBoxBorderFocusedColorBrush = new SolidColorBrush(Color.FromRgb(txtBxBrdrFclsClr.R, txtBxBrdrFclsClr.G, txtBxBrdrFclsClr.B));
            }

            if (colors.TextColor != null)
            {
                var txtClr = colors.TextColor.Value;
                colorsViewModel.TextColorBrush = new SolidColorBrush(Color.FromRgb(txtClr.R, txtClr.G, txtClr.B));
            }

            if (colors.DaysLeftIndicatorColor != null)
            {
                var daysLeftIndClr = colors.DaysLeftIndicatorColor.Value;
                colorsViewModel.DaysLeftIndicatorColorBrush = new SolidColorBrush(Color.FromRgb(daysLeftIndClr.R, daysLeftIndClr.G, daysLeftIndClr.B));
            }

            if (colors.LinkColorOverride != null)
            {
                var linkColorOverride = colors.LinkColorOverride.Value;
                colorsViewModel.LinkColorOverrideBrush = new SolidColorBrush(Color.FromRgb(linkColorOverride.R, linkColorOverride.G, linkColorOverride.B));
            }

            // Two link overrides are kept separate so links in the content area can differ from
            // other links.
            if (colors.ContentAreaLinkColorOverride != null)
            {
                var contentAreaLinkColorOverride = colors.ContentAreaLinkColorOverride.Value;
                colorsViewModel.ContentAreaLinkColorOverrideBrush = new SolidColorBrush(Color.FromRgb(contentAreaLinkColorOverride.R, contentAreaLinkColorOverride.G, contentAreaLinkColorOverride.B));
            }
        }

        /// <summary>
        /// Also resets the sign-in-mandatory and loading flags, so copying a profile ends any
        /// loading state the view showed. profile.User must be non-null because its display name,
        /// email and picture URL are read.
        /// </summary>
        public static void Copy(this ProfileViewModel vm, UserProfile profile)
        {
                vm.SignInMandatory = false;
                vm.Loading = false;
                vm.Registered = profile.IsRegistered;
                vm.ShowLostKey = profile.CanFindLostKey;
                // Sign-in state and user details go through Update together rather than through
                // separate setters.
                vm.Update(profile.IsSignedIn, profile.User.DisplayName, profile.User.EmailAddress, profile.User.ProfilePictureUrl);
        }

        /// <summary>
        /// Copies only the trial figures: the total length, days left and whether the trial was
        /// extended.
        /// </summary>
        public static void Copy(this PurchaseViewModel vm, UserProfile profile)
        {
                vm.TrialLength = profile.TrialLength;
                vm.DaysRemaining = profile.TrialDaysLeft;
                vm.IsExtendedTrial = profile.TrialIsExtended;
        }
    }
}
