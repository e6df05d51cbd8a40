/*
 * Turns effect settings or effect types into localized display text for bindings. The single-value
 * and multi-value Convert entries both pass to one private Convert. That method picks a short
 * effect name, a tooltip that summarizes the settings' current values, or a full
 * name-plus-description string. The bindable UseFullDescription property selects the full
 * description for bare EffectType values. A boolean converter parameter selects the tooltip for
 * EffectSettings values. Conversion runs one way only, and both ConvertBack methods throw.
 */
namespace SnagitCommonDotNet.Converters
{
    #region using directives
    using SnagitCommonDotNet.EffectVms;
    using System;
    using System.Windows;
    using System.Windows.Data;

    using System.Globalization;
    using static WPFCommonControls.Direction;
    using SnagitCommonDotNetRes;
    #endregion using directives

    /// <summary>
    /// Derives from DependencyObject so that UseFullDescription can be a dependency property, set
    /// in XAML directly or through a binding.
    /// </summary>
    public class EffectToStringConverter : DependencyObject, IValueConverter, IMultiValueConverter
    {
        #region Public Properties

        #region UseFullDescription public property
        /// <summary>
        /// Defaults to false, so bare EffectType values produce only the short name unless this is
        /// switched on.
        /// </summary>
        public static readonly DependencyProperty UseFullDescriptionProperty =
            DependencyProperty.Register(
                nameof(UseFullDescription),
                typeof(bool), typeof(EffectToStringConverter), new PropertyMetadata(false));

        public bool UseFullDescription
        {
            get => (bool)GetValue(UseFullDescriptionProperty);
            set => SetValue(UseFullDescriptionProperty, value);
        }

        #endregion UseFullDescription

        #endregion Public Properties

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a boxed bool to request a tooltip. A string such as "True"
            // written in XAML fails the bool? test and counts as false.
            return Convert(value, null, parameter as bool? ?? false);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] carries the effect or effect type. values[1] is a label placed straight
            // after the name in the full description, and a non-string second value becomes null.
            // At least two values must be supplied, or the indexing throws.
            return Convert(values[0], values[1] as string, parameter as bool? ?? false);
        }

        /// <summary>
        /// EffectSettings is tested first, and for settings UseFullDescription is ignored. For bare
        /// types the tooltip flag is ignored instead. A value of any other type, including null,
        /// yields null.
        /// </summary>
        object Convert(object value, string hostAppQualifiedLabel, bool phraseAsTooltip)
        {
            if (value is EffectSettings effect)
            {
                if (!phraseAsTooltip)
                {
                    // Without the tooltip flag, settings show only the name of their effect type.
                    return GetEffectName(effect.EffectType);
                }

                return GetTooltip(effect);
            }

            if (value is EffectType effectType)
            {
                return UseFullDescription
                    ? GetFullDescription(effectType, hostAppQualifiedLabel)
                    : GetEffectName(effectType);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter

        #region String Conversion

        /// <summary>
        /// Maps each listed effect type to its button or menu label. Any value not listed falls
        /// back to the ToolNone text.
        /// </summary>
        static string GetEffectName(EffectType type)
        {
            switch (type)
            {
                case EffectType.EffectFilter:
                    return Resources.FiltersButtonText;
                case EffectType.EffectBorder:
                    return Resources.BorderButtonText;
                case EffectType.EffectShadow:
                    return Resources.ShadowButtonText;
                case EffectType.EffectCaption:
                    return Resources.CaptionText;
                case EffectType.EffectColorReplacement:
                    return Resources.ColorReplacementButtonText;
                case EffectType.EffectScale:
                    return Resources.ImageScaleText;
                case EffectType.EffectEdge:
                    return Resources.EdgesButtonText;
                case EffectType.EffectTrim:
                    return Resources.TrimText;
                case EffectType.EffectColorAdjustment:
                    return Resources.ColorAdjustmentButtonText;
                case EffectType.EffectRotation:
                    return Resources.RotateImage;
                case EffectType.EffectWatermark:
                    return Resources.WatermarkButtonText;
                case EffectType.EffectImageResolution:
                    return Resources.ImageResolutionText;
                case EffectType.EffectPageCurl:
                    return Resources.PageCurlButtonText;
                case EffectType.EffectPerspectiveShear:
                    return Resources.PerspectiveButtonText;
                case EffectType.EffectSpotlightMagnify:
                    return Resources.SpotlightMagnifyButtonText;
            }

            return Resources.ToolNone;
        }

        /// <summary>
        /// Builds the name, then the label, then a newline, then the description. A null label adds
        /// nothing, because string concatenation treats null as empty.
        /// </summary>
        static string GetFullDescription(EffectType type, string hostAppQualifiedLabel)
        {
            return GetEffectName(type) + hostAppQualifiedLabel + Environment.NewLine + GetEffectDescription(type);
        }

        /// <summary>
        /// Lists the same types as GetEffectName, so a type added to one switch needs a matching
        /// case in the other. Unlisted types again give ToolNone.
        /// </summary>
        static string GetEffectDescription(EffectType type)
        {
            switch (type)
            {
                case EffectType.EffectFilter:
                    return Resources.FiltersButtonTextDescription;
                case EffectType.EffectBorder:
                    return Resources.BorderButtonTextDescription;
                case EffectType.EffectShadow:
                    return Resources.ShadowButtonTextDescription;
                case EffectType.EffectCaption:
                    return Resources.CaptionTextDescription;
                case EffectType.EffectColorReplacement:
                    return Resources.ColorReplacementButtonTextDescription;
                case EffectType.EffectScale:
                    return Resources.ImageScaleTextDescription;
                case EffectType.EffectEdge:
                    return Resources.EdgesButtonTextDescription;
                case EffectType.EffectTrim:
                    return Resources.TrimTextDescription;
                case EffectType.EffectColorAdjustment:
                    return Resources.ColorAdjustmentButtonTextDescription;
                case EffectType.EffectRotation:
                    return Resources.RotateImageDescription;
                case EffectType.EffectWatermark:
                    return Resources.WatermarkButtonTextDescription;
                case EffectType.EffectImageResolution:
                    return Resources.ImageResolutionTextDescription;
                case EffectType.EffectPageCurl:
                    return Resources.PageCurlButtonTextDescription;
                case EffectType.EffectPerspectiveShear:
                    return Resources.PerspectiveButtonTextDescription;
                case EffectType.EffectSpotlightMagnify:
                    return Resources.SpotlightMagnifyButtonTextDescription;
            }

            return Resources.ToolNone;
        }

        /// <summary>
        /// Summarizes the settings' current values. Each case casts settings to the concrete
        /// settings class for its type, so EffectType must agree with the object's real class or
        /// the cast throws InvalidCastException. Types without a case, and filter or scale subtypes
        /// that are not matched, fall through to the plain effect name at the end.
        /// </summary>
        static string GetTooltip(EffectSettings settings)
        {
            var type = settings.EffectType;

            switch (type)
            {
                case EffectType.EffectFilter:
                    {
                        var filter = (EffectSettingsFilter)settings;
                        switch (filter.CurrentFilterType)
                        {
                            case FilterType.Monochrome:
                                // Only monochrome shows its intensity. For example, intensity 50
                                // gives the monochrome text followed by "-50".
                                return $"{Resources.MonochromeFilterText}-{filter.Intensity}";
                            case FilterType.Grayscale:
                                return Resources.GrayscaleFilterText;
                            case FilterType.Invert:
                                return Resources.InvertFilterText;
                        }
                    }
                    // Reached for filter types not listed above; control continues to the
                    // plain-name fallback.
                    break;
                case EffectType.EffectBorder:
                    {
                        var border = (EffectSettingsBorder)settings;
                        // The format resource receives the width, the red, green and blue parts of
                        // the main color, and an empty string, in that order. Its placeholders
                        // must match these five positions or string.Format throws.
                        return string.Format(Resources.QuickEffectToolTipBorder, border.Width, border.MainColor.Red, border.MainColor.Green, border.MainColor.Blue, string.Empty);
                    }

                case EffectType.EffectScale:
                    {
                        var scale = (EffectSettingsScale)settings;
                        switch (scale.EffectScaleType)
                        {
                            case ScaleType.PercentageScale:
                                // Example: 50 percent wide and 75 percent high gives the scale
                                // text followed by "-50x75".
                                return $"{Resources.ImageScaleText}-{scale.ScalePercentageWidth}x{scale.ScalePercentageHeight}";
                            case ScaleType.ScaleToWidth:
                                return $"{Resources.ImageScaleToWidthText}-{scale.TargetWidth}";
                            case ScaleType.ScaleToHeight:
                                return $"{Resources.ImageScaleToHeightText}-{scale.TargetHeight}";
                            case ScaleType.ScaleToWidthHeight:
                                return $"{Resources.ImageScaleText}-{scale.TargetWidth}x{scale.TargetHeight}";
                        }
                    }

                    // Reached only for a scale type none of the cases above matches.
                    break;
                case EffectType.EffectEdge:
                    {
                        var edge = (EffectSettingsEdge)settings;
                        // Starts empty, so an edge type without a case still formats, just with a
                        // blank type name.
                        var edgetype = String.Empty;
                        switch (edge.Type)
                        {
                            case EdgeType.Torn:
                                edgetype = Resources.EdgeTypeTornText;
                                break;
                            case EdgeType.Wave:
                                edgetype = Resources.EdgeTypeWaveText;
                                break;
                            case EdgeType.Saw:
                                edgetype = Resources.EdgeTypeSawText;
                                break;
                            case EdgeType.Sharktooth:
                                edgetype = Resources.EdgeTypeSharktoothText;
                                break;
                            case EdgeType.Fade:
                                edgetype = Resources.EdgeTypeFadeText;
                                break;
                            case EdgeType.Bevel:
                                edgetype = Resources.EdgeTypeBevelText;
                                break;
                        }

                        // The arguments are the edge type text, the size and an empty string.
                        return string.Format(Resources.QuickEffectToolTipEdge, edgetype, edge.Size, string.Empty);
                    }

                case EffectType.EffectTrim:
                    {
                        var trim = (EffectSettingsTrim)settings;
                        // Auto trim leaves out the margin numbers and shows only the auto-trim
                        // text.
                        if (trim.AutoTrim)
                        {
                            return Resources.AutoTrimText;
                        }

                        // Margins are listed in left, top, right, bottom order. For example, 10,
                        // 0, 10, 0 gives the trim text followed by " (10,0,10,0)".
                        return $"{Resources.TrimText} ({trim.Left},{trim.Top},{trim.Right},{trim.Bottom})";
                    }

                case EffectType.EffectRotation:
                    {
                        var rotation = (EffectSettingsRotation)settings;
                        // Example: an angle of 90 gives the rotate text followed by "-90".
                        return $"{Resources.RotateImage}-{rotation.Angle}";
                    }

                case EffectType.EffectImageResolution:
                    {
                        var ssizeConverter = (EffectSettingsImageResolution)settings;
                        return $"{Resources.ImageResolutionText}-{ssizeConverter.Resolution}";
                    }

                case EffectType.EffectPerspectiveShear:
                    {
                        var perspective = (EffectSettingsPerspectiveShear)settings;
                        // Shear and perspective share one settings class but use different format
                        // resources. Both receive the horizontal value, the vertical value and an
                        // empty string.
                        return string.Format(perspective.Type == PerspectiveType.Shear ? Resources.QuickEffectToolTipShear : Resources.QuickEffectToolTipPerspective, perspective.Horizontal, perspective.Vertical, string.Empty);
                    }

                case EffectType.EffectShadow:
                    {
                        var shadow = (EffectSettingsShadow)settings;
                        // The direction is turned into localized text first. A direction with no
                        // case leaves an empty string in its slot.
                        return string.Format(Resources.QuickEffectToolTipShadow, GetDirectionString(shadow.Direction), shadow.Size, string.Empty);
                    }

                case EffectType.EffectPageCurl:
                    {
                        var pageCurl = (EffectSettingsPageCurl)settings;
                        return string.Format(Resources.QuickEffectToolTipPageCurl, GetDirectionString(pageCurl.Direction), pageCurl.Size, string.Empty);
                    }
            }

            // Reached by caption, color replacement, color adjustment, watermark and spotlight
            // magnify, which have no case above, and by unmatched filter or scale subtypes.
            return GetEffectName(settings.EffectType);
        }

        /// <summary>
        /// The Direction members are written unqualified because of the static using of
        /// WPFCommonControls.Direction. Any unlisted value yields an empty string.
        /// </summary>
        static string GetDirectionString(WPFCommonControls.Direction direction)
        {
            switch (direction)
            {
                case TopLeft:
                    return Resources.DirectionTopLeft;
                case Top:
                    return Resources.DirectionTop;
                case TopRight:
                    return Resources.DirectionTopRight;
                case Left:
                    return Resources.DirectionLeft;
                case Center:
                    return Resources.DirectionCenter;
                case Right:
                    return Resources.DirectionRight;
                case BottomLeft:
                    return Resources.DirectionBottomLeft;
                case Bottom:
                    return Resources.DirectionBottom;
                case BottomRight:
                    return Resources.DirectionBottomRight;
            }

            return string.Empty;
        }

        #endregion String Conversion

        #region IMultiValueConverter

        /// <summary>
        /// Multi-binding conversion is also one way; writing back through the binding throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IMultiValueConverter
    }
}
