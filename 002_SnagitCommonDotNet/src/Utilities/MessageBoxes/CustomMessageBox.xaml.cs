/*
 * Shows a modal message box whose view model holds the title, the messages, an optional icon and
 * banner, and two button lists. Callers add buttons with ids, can handle ButtonSelected, and then
 * call ShowDialog, which returns the id of the button that closed the window. A handler can keep
 * the window open by clearing the Close flag in the event args.
 */
using System;
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;
using ObsaDex.DependencyInjection;
using ObsaDex.Win32;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public partial class CustomMessageBox : CommonWindow
    {
        public delegate void ButtonSelectedDelegate(object sender, CustomMessageBoxEventArgs e);
        public event ButtonSelectedDelegate ButtonSelected;

        /// <summary>
        /// Stays uint.MaxValue until a button click closes the window.
        /// </summary>
        private uint _buttonId = uint.MaxValue;
        protected readonly CustomMessageBoxVm ViewModel;

        public CustomMessageBox(string message, string title, string boldMessage = null, CustomMessageBoxIconType iconType = CustomMessageBoxIconType.None, System.Drawing.Icon bannerImage = null)
        {
            InitializeComponent();

            DataContext = ViewModel = new CustomMessageBoxVm();

            ViewModel.Title = title;
            ViewModel.BoldMessage = boldMessage;
            ViewModel.Message = message;

            if (iconType != CustomMessageBoxIconType.None)
            {
                ViewModel.IconType = iconType;

                // The resource key is built from the enum name, so a member named Error looks up
                // "MessageBoxErrorIconStyle". FindResource throws if the key is missing, and the
                // pattern check only skips a resource that is not a ControlTemplate.
                var templateName = "MessageBox" + iconType.ToString() + "IconStyle";

                if (FindResource(templateName) is ControlTemplate iconTemplate)
                {
                    IconControl.Template = iconTemplate;
                    IconControl.Visibility = System.Windows.Visibility.Visible;
                }
            }
            if (bannerImage != null)
            {
                // GetHbitmap creates a GDI bitmap that the WPF image does not take over, so it is
                // deleted right after conversion; otherwise a GDI handle would leak for each
                // banner.
                var hBitmap = bannerImage.ToBitmap().GetHbitmap();
                ViewModel.BannerImage = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                GDI32.DeleteObject(hBitmap);
            }
        }

        public void AddButton(string text, uint id, bool isCancel = false, bool isDefault = false)
        {
            var button = SetupButtonVm(text, id, isCancel, isDefault);
            ViewModel.Buttons.Add(button);
        }

        public void AddLeftButton(string text, uint id, bool isCancel = false, bool isDefault = false)
        {
            var button = SetupButtonVm(text, id, isCancel, isDefault);
            ViewModel.LeftButtons.Add(button);
        }

        private ButtonVm SetupButtonVm(string text, uint id, bool isCancel, bool isDefault)
        {
            var vm = new ButtonVm
            {
                Text = text,
                IsCancel = isCancel,
                IsDefault = isDefault,
                ClickedCommand = new RelayCommand(() =>
                {
                    // Close starts as true. A ButtonSelected handler can set it to false to keep
                    // the box open, and then the id is not recorded.
                    var buttonArgs = new CustomMessageBoxEventArgs { ButtonId = id, Close = true };
                    ButtonSelected?.Invoke(this, buttonArgs);

                    if (buttonArgs.Close)
                    {
                        _buttonId = id;
                        // Setting DialogResult to true makes the inner ShowDialog return true, so
                        // the stored id is reported.
                        DialogResult = true;
                        Close();
                    }
                })
            };
            return vm;
        }

        /// <summary>
        /// Hides Window.ShowDialog. It shows the box modally over the handle from the resolved
        /// IParentWindowWrapper and returns the clicked id, or 0 when the window closes without a
        /// button setting DialogResult.
        /// </summary>
        public new uint ShowDialog()
        {
            var parentWindowAccessor = Dependency.DependencyContainer.Resolve<IParentWindowWrapper>();
            uint retVal = 0;
            if (this.ShowDialog(parentWindowAccessor.Handle) == true)
            {
                retVal = _buttonId;
            }

            return retVal;
        }

        /// <summary>
        /// These pass-throughs let callers configure the check box and redirect command without
        /// touching the view model.
        /// </summary>
        public bool EnableDontShowAgainCheck { get => ViewModel.EnableDontShowAgainCheck; set => ViewModel.EnableDontShowAgainCheck = value; }

        public string DontShowAgainCheckText { get => ViewModel.DontShowAgainCheckText; set => ViewModel.DontShowAgainCheckText = value; }

        public bool DontShowAgainChecked { get => ViewModel.DontShowAgainChecked; set => ViewModel.DontShowAgainChecked = value; }

        public System.Windows.Input.ICommand RedirectCommmand { get => ViewModel.NavigateToUrlCommand; set => ViewModel.NavigateToUrlCommand = value; }
    }
}
