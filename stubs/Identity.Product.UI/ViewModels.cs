// Stand-in for the maker's identity UI library: the view models, with only the members this project calls.
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.UI.ViewModel
{
    public class ProductViewModel
    {
        private string _language;

        public ProductViewModel(IContentProvider provider = null) { }

        /// <summary>
        /// Setting a language code switches the UI culture of the calling thread.
        /// </summary>
        public string Language
        {
            get => _language;
            set
            {
                _language = value;
                if (!string.IsNullOrEmpty(value)) CultureInfo.CurrentUICulture = new CultureInfo(value);
            }
        }

        public string ProductName { get; set; }
        public ImageSource Icon { get; set; }
        public bool ShowUninstallInformation { get; set; }
        public ProductColorsViewModel Colors { get; } = new ProductColorsViewModel();
    }

    public class ProductColorsViewModel
    {
        public Brush PrimaryBtnColorBrush { get; set; }
        public Brush PrimaryBtnDropShadowBrush { get; set; }
        public Brush PrimaryBtnHoverColorBrush { get; set; }
        public Brush PrimaryBtnPressedColorBrush { get; set; }
        public Brush PrimaryBtnForegroundColorBrush { get; set; }
        public Brush TextBoxBorderColorBrush { get; set; }
        public Brush TextBoxBorderHoverColorBrush { get; set; }
        public Brush TextBoxBorderFocusedColorBrush { get; set; }
        public Brush TextColorBrush { get; set; }
        public Brush DaysLeftIndicatorColorBrush { get; set; }
        public Brush LinkColorOverrideBrush { get; set; }
        public Brush ContentAreaLinkColorOverrideBrush { get; set; }
    }

    public class ProfileViewModel
    {
        public ProfileViewModel(IAccountControllerImpl controller, IUserAction action) { }

        public string ProductName { get; set; }
        public bool SignInMandatory { get; set; }
        public bool Loading { get; set; }
        public bool Registered { get; set; }
        public bool ShowLostKey { get; set; }
        public bool SignedIn { get; private set; }
        public string DisplayName { get; private set; }
        public string Email { get; private set; }
        public string PictureUrl { get; private set; }

        public void Update(bool signedIn, string displayName, string email, string pictureUrl)
        {
            SignedIn = signedIn;
            DisplayName = displayName;
            Email = email;
            PictureUrl = pictureUrl;
            Loading = false;
        }
    }

    public class PurchaseViewModel
    {
        public int TrialLength { get; set; }
        public int DaysRemaining { get; set; }
        public bool IsExtendedTrial { get; set; }
    }

    public class IdentityViewModel
    {
        public enum ViewState { IdentityIdle, Unlocking, Registration }

        public IdentityViewModel(IAccountControllerImpl controller, IContentProvider provider, IProductAction action)
        {
            ProductVm = new ProductViewModel(provider);
            ProfileVm = new ProfileViewModel(controller, action);
        }

        public bool SignedIn { get; set; }
        public string Key { get; set; }
        public string OriginalKey { get; set; }
        public bool KeyRegistered { get; set; }
        public bool KeyTypeIsSingleUser { get; set; }
        public bool AllowKeyPolling { get; set; }
        public bool IsUnlocked { get; set; }
        public ViewState CurrentViewState { get; set; }
        public ProductViewModel ProductVm { get; }
        public ProfileViewModel ProfileVm { get; }
        public PurchaseViewModel PurchaseVm { get; } = new PurchaseViewModel();

        /// <summary>
        /// A window opened only to sign in closes once signed in; key entry and registration stay open.
        /// </summary>
        public bool ShouldShutdownOnSuccessfulSignIn() => SignedIn && CurrentViewState == ViewState.IdentityIdle;
    }

    public class Item
    {
        public string Name { get; set; }
        public ImageSource Logo { get; set; }
    }

    public class ItemSelectionViewModel
    {
        public ProductViewModel ProductVm { get; } = new ProductViewModel();
        public string Title { get; set; }
        public IList<Item> Items { get; } = new List<Item>();
    }

    public class BrandedMessageViewModel
    {
        public ProductViewModel ProductVm { get; } = new ProductViewModel();
        public string Title { get; set; }
        public string Message { get; set; }
    }

    public class ContentViewModel : IContent
    {
        public string Headline { get; set; }
        public string BodyText { get; set; }
        public ImageSource Image { get; set; }
        public bool ImageAboveHeadline { get; set; }
        public bool SingleUserKey { get; set; }

        public void CopyFrom(IContent content)
        {
            if (content == null) return;
            Headline = content.Headline;
            BodyText = content.BodyText;
            Image = content.Image;
            ImageAboveHeadline = content.ImageAboveHeadline;
        }
    }
}
