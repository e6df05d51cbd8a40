/*
 * Holds the settings of a caption effect as two bindable view models: EffectSettingsCaption keeps
 * which items go into the caption text (user, computer, comment, time and date, app and OS
 * details) and the date and time formats, and CaptionOptions keeps the caption's look (colours,
 * font, border, text). Every property setter goes through SetProperty so bound views see changes.
 * EffectSettingsCaption owns one CaptionOptions instance, and its Clone gives the copy its own
 * CaptionOptions so edits to one do not reach the other. CaptionOptions pairs its text and
 * background InteropColor values with WPF Color wrappers for binding.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Caption effect settings
    /// </summary>
    [Serializable]
    public class EffectSettingsCaption: EffectSettings
    {
        /// <summary>
        /// Create a result set that's a deep copy of this <see cref="EffectSettings"/>.
        /// The resulting class is a new instance that can be independently serialized.
        /// Events are not cloned.
        /// </summary>
        /// <returns>
        /// A complete clone of this object.
        /// </returns>
        public override EffectSettings Clone()
        {
            // The memberwise copy carries every flag and format string by value, so only
            // ImageCaption, a reference, needs replacing. ImageCaption must be non-null here, or
            // the next line throws.
            EffectSettingsCaption clone = (EffectSettingsCaption)MemberwiseClone();
            clone.ImageCaption = ImageCaption.Clone();
            return clone;
        }

        public bool IncludeUserName
        {
            get => _includeUserName;

            set => SetProperty(ref _includeUserName, value, nameof(IncludeUserName));
        }

        public bool IncludeComputerName
        {
            get => _includeComputerName;

            set => SetProperty(ref _includeComputerName, value, nameof(IncludeComputerName));
        }

        public bool IncludeUserComment
        {
            get => _includeUserComment;

            set => SetProperty(ref _includeUserComment, value, nameof(IncludeUserComment));
        }

        public bool PromptForUserComment
        {
            get => _promptForUserComment;

            set => SetProperty(ref _promptForUserComment, value, nameof(PromptForUserComment));
        }

        public bool IncludeTimeDate
        {
            get => _includeTimeDate;

            set => SetProperty(ref _includeTimeDate, value, nameof(IncludeTimeDate));
        }

        public bool PrintAtBottom
        {
            get => _printAtBottom;

            set => SetProperty(ref _printAtBottom, value, nameof(PrintAtBottom));
        }

        public string TimeFormat
        {
            get => _timeFormat;

            set => SetProperty(ref _timeFormat, value, nameof(TimeFormat));
        }

        public string DateFormat
        {
            get => _dateFormat;

            set => SetProperty(ref _dateFormat, value, nameof(DateFormat));
        }

        public string CustomTimeFormat
        {
            get => _customTimeFormat;

            set => SetProperty(ref _customTimeFormat, value, nameof(CustomTimeFormat));
        }

        public string CustomDateFormat
        {
            get => _customDateFormat;

            set => SetProperty(ref _customDateFormat, value, nameof(CustomDateFormat));
        }

        /// <summary>
        /// Defaults to the zero value of TimeStampOrder, since _dateTimeOrder has no initializer.
        /// </summary>
        public TimeStampOrder DateTimeOrder
        {
            get => _dateTimeOrder;

            set => SetProperty(ref _dateTimeOrder, value, nameof(DateTimeOrder));
        }

        #region Image Caption

        /// <summary>
        /// Assigning a different object notifies ImageCaption; changes to properties inside that
        /// CaptionOptions are raised on that object, not on this one.
        /// </summary>
        public CaptionOptions ImageCaption
        {
            get => _imageCaption;

            set => SetProperty(ref _imageCaption, value, nameof(ImageCaption));
        }

        #endregion

        #region App Info

        public bool IncludeAppName
        {
            get => _includeAppName;

            set => SetProperty(ref _includeAppName, value, nameof(IncludeAppName));
        }

        public bool IncludeAppVersion
        {
            get => _includeAppVersion;

            set => SetProperty(ref _includeAppVersion, value, nameof(IncludeAppVersion));
        }

        public bool IncludeOsVersion
        {
            get => _includeOsVersion;

            set => SetProperty(ref _includeOsVersion, value, nameof(IncludeOsVersion));
        }

        #endregion

        #region Private Fields

        private bool _includeUserName;
        private bool _includeComputerName;
        private bool _includeUserComment;
        private bool _promptForUserComment;
        private bool _printAtBottom;
        private TimeStampOrder _dateTimeOrder;

        /// <summary>
        /// Time and date and the three app-info items start switched on; the user, computer and
        /// comment items start off.
        /// </summary>
        private bool _includeTimeDate = true;
        /// <summary>
        /// Taken from the invariant culture, so every new instance gets the same time and date
        /// patterns whatever the machine's regional settings; the custom formats start empty.
        /// </summary>
        private string _timeFormat = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.LongTimePattern;
        private string _dateFormat = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern;
        private string _customTimeFormat = string.Empty;
        private string _customDateFormat = string.Empty;

        private CaptionOptions _imageCaption = new CaptionOptions();

        private bool _includeAppName = true;
        private bool _includeAppVersion = true;
        private bool _includeOsVersion = true;

        #endregion
    }

    /// <summary>
    /// Appearance of the caption. Clone is a plain memberwise copy, so any field of a reference
    /// type ends up pointing at the same object in both instances.
    /// </summary>
    [Serializable]
    public class CaptionOptions : ViewModelBase
    {
        public CaptionOptions Clone()
        {
            return (CaptionOptions)MemberwiseClone();
        }

        public bool HasBorder
        {
            get => _hasBorder;

            set => SetProperty(ref _hasBorder, value, nameof(HasBorder));
        }

        public InteropColor BorderColor
        {
            get => _borderColor;

            set => SetProperty(ref _borderColor, value, nameof(BorderColor));
        }

        /// <summary>
        /// Converts with ToColor on every read; a write builds a new InteropColor and assigns it
        /// through TextColor, so the change notifications come from that setter.
        /// </summary>
        public System.Windows.Media.Color BindableTextColor
        {
            get => TextColor.ToColor();

            set => TextColor = new InteropColor(value);
        }

        public System.Windows.Media.Color BindableBackgroundColor
        {
            get => BackgroundColor.ToColor();

            set => BackgroundColor = new InteropColor(value);
        }

        public InteropColor TextColor
        {
            get => _textColor;

            set
            {
                // BindableTextColor is derived from _textColor, so it is re-notified only when
                // SetProperty reports a change, which keeps both bindings in step.
                if (SetProperty(ref _textColor, value, nameof(TextColor)))
                {
                    OnPropertyChanged(nameof(BindableTextColor));
                }
            }
        }

        public InteropColor BackgroundColor
        {
            get => _backgroundColor;

            set
            {
                // Same pairing as TextColor: a changed background also notifies
                // BindableBackgroundColor.
                if (SetProperty(ref _backgroundColor, value, nameof(BackgroundColor)))
                {
                    OnPropertyChanged(nameof(BindableBackgroundColor));
                }
            }
        }

        public InteropColor ShadowColor
        {
            get => _shadowColor;

            set => SetProperty(ref _shadowColor, value, nameof(ShadowColor));
        }

        public InteropColor OutlineColor
        {
            get => _outlineColor;

            set => SetProperty(ref _outlineColor, value, nameof(OutlineColor));
        }

        public int FontHeight
        {
            get => _fontHeight;

            set => SetProperty(ref _fontHeight, value, nameof(FontHeight));
        }

        public int FontWeight
        {
            get => _fontWeight;

            set => SetProperty(ref _fontWeight, value, nameof(FontWeight));
        }

        public int FontItalic
        {
            get => _fontItalic;

            set => SetProperty(ref _fontItalic, value, nameof(FontItalic));
        }

        public int FontUnderline
        {
            get => _fontUnderline;

            set => SetProperty(ref _fontUnderline, value, nameof(FontUnderline));
        }

        public int FontPitchFamily
        {
            get => _fontPitchFamily;

            set => SetProperty(ref _fontPitchFamily, value, nameof(FontPitchFamily));
        }

        public string FontFaceName
        {
            get => _fontFaceName;

            set => SetProperty(ref _fontFaceName, value, nameof(FontFaceName));
        }

        public string Caption
        {
            get => _caption;

            set => SetProperty(ref _caption, value, nameof(Caption));
        }

        #region Private Fields

        private bool _hasBorder;
        /// <summary>
        /// Default components: red border, white text and outline, background 42/49/55, shadow 192
        /// in each channel; alpha is left at whatever InteropColor gives by default.
        /// </summary>
        private InteropColor _borderColor = new InteropColor { Red = 255, Green = 0, Blue = 0 };
        private InteropColor _textColor = new InteropColor { Red = 255, Green = 255, Blue = 255 };
        private InteropColor _backgroundColor = new InteropColor { Red = 42, Green = 49, Blue = 55 };
        private InteropColor _shadowColor = new InteropColor { Red = 192, Green = 192, Blue = 192 };
        private InteropColor _outlineColor = new InteropColor { Red = 255, Green = 255, Blue = 255 };
        /// <summary>
        /// Font defaults are height 14, pitch-family 34, and 0 for weight, italic and underline;
        /// these ints are stored as given, with no range check.
        /// </summary>
        private int _fontHeight = 14;
        private int _fontWeight;
        private int _fontItalic;
        private int _fontUnderline;
        private int _fontPitchFamily = 34;
        /// <summary>
        /// Read from the system message-box font when each instance is created, so the default face
        /// depends on the machine's settings.
        /// </summary>
        private string _fontFaceName = SystemFonts.MessageBoxFont.Name;
        private string _caption = string.Empty;

        #endregion
    }

}
