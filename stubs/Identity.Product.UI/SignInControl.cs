// Stand-in for the maker's identity UI library: the sign-in control, with only the members this project calls; it shows its ProfileViewModel.
using System.Windows.Controls;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Controls
{
    public class SignInControl : UserControl
    {
        private ProfileViewModel Profile => DataContext as ProfileViewModel;

        public void BeginUpdate()
        {
            if (Profile != null) Profile.Loading = true;
        }

        public void Update(bool signedIn, string displayName, string email, string pictureUrl)
        {
            Profile?.Update(signedIn, displayName, email, pictureUrl);
        }

        public void SetRegisteredUser(bool registered)
        {
            if (Profile != null) Profile.Registered = registered;
        }
    }
}
