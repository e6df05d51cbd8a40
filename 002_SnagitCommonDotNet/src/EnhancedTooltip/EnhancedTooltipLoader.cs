/*
 * Attaches enhanced tooltips, each carrying a localized video URI, to controls found inside a WPF
 * host element. Load builds one URI pattern from the current UI language and calls AddToControl
 * once per tool. AddToControl finds the target by tooltip text or by name using the two recursive
 * finders, then either retargets an existing EnhancedTooltip for that control or adds a new one to
 * a nearby Panel. When the registry flag for enhanced tooltips is on, ToggleToolTips walks the
 * target and its template to switch its standard tooltips off. A static counter shared by every
 * call numbers the added tooltips.
 */
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNetRes;
using static ObsaDex.DependencyInjection.Dependency;
using WPFCommonControls.ExtensionMethods;

namespace SnagitCommonDotNet.EnhancedTooltip
{
    public static class EnhancedTooltipLoader
    {
        public static void Load(FrameworkElement hostControl)
        {
            var languageProvider = DependencyContainer.Resolve<ISupportedLanguageProvider>();
            // The two-letter language of the calling thread's UI culture is mapped through the
            // provider, and the result becomes the file name of every video, so all tooltips
            // loaded by one call share one language.
            var twoToThreeLetterCodeMapping = languageProvider.GetTwoToThreeLetterCodeMapping(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
            // The {0} is filled per tool with a video folder name; for the Blur entry the URI ends
            // in Videos/Blur/ followed by the mapped code and .mp4.
            var videoSourceUriStringFormat = "pack://application:,,,/SnagitCommonDotNetRes;component/EnhancedTooltips/Videos/{0}/" + twoToThreeLetterCodeMapping + ".mp4";

            // Most tools are found by a substring of their tooltip, so a tooltip that holds extra
            // text around the description still matches; every entry uses vertical orientation,
            // which places the tooltip below the control.
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolArrowDescription, string.Format(videoSourceUriStringFormat, "Arrow"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolBlurDescription, string.Format(videoSourceUriStringFormat, "Blur"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolCalloutDescription, string.Format(videoSourceUriStringFormat, "Callout"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolCropDescription, string.Format(videoSourceUriStringFormat, "Crop"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolCutoutDescription, string.Format(videoSourceUriStringFormat, "Cutout"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolEraseDescription, string.Format(videoSourceUriStringFormat, "Erase"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolFavoritesDescription, string.Format(videoSourceUriStringFormat, "Favorites"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolFillDescription, string.Format(videoSourceUriStringFormat, "Fill"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolHighlightDescription, string.Format(videoSourceUriStringFormat, "Highlight"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolLineDescription, string.Format(videoSourceUriStringFormat, "Line"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolMagicWandDescription, string.Format(videoSourceUriStringFormat, "MagicWand"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolMagnifyDescription, string.Format(videoSourceUriStringFormat, "Magnify"), hostControl);
            // The More button is matched on its whole tooltip text instead, and the MoreTools
            // video is shared with the ToolsComboBox entry two lines below.
            AddToControl(ControlIdMode.ExactToolTip, ControlOrientation.Vertical, Resources.ToolsMoreButtonToolTip, string.Format(videoSourceUriStringFormat, "MoreTools"), hostControl);
            // These two entries are located by element Name, a search that also looks into menus,
            // popups and control templates.
            AddToControl(ControlIdMode.Name, ControlOrientation.Vertical, "OverflowMenu", string.Format(videoSourceUriStringFormat, "OverflowMenu"), hostControl);
            AddToControl(ControlIdMode.Name, ControlOrientation.Vertical, "ToolsComboBox", string.Format(videoSourceUriStringFormat, "MoreTools"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolMoveDescription, string.Format(videoSourceUriStringFormat, "Move"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolPen, string.Format(videoSourceUriStringFormat, "Pen"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolSelection, string.Format(videoSourceUriStringFormat, "Selection"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolShape, string.Format(videoSourceUriStringFormat, "Shape"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolSimplifiedUIDescription, string.Format(videoSourceUriStringFormat, "SimplifiedUI"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolStampDescription, string.Format(videoSourceUriStringFormat, "Stamp"), hostControl);
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolStepDescription, string.Format(videoSourceUriStringFormat, "Step"), hostControl);
            // The Text tool uses the Writing video folder rather than a folder named after the
            // tool.
            AddToControl(ControlIdMode.FuzzyToolTip, ControlOrientation.Vertical, Resources.ToolTextDescription, string.Format(videoSourceUriStringFormat, "Writing"), hostControl);
        }

        /// <summary>
        /// A control that cannot be found, or that has no Panel to host the tooltip, is skipped
        /// without error, so one missing tool leaves the rest of Load unaffected; calling this
        /// again for the same control only replaces the video URI.
        /// </summary>
        public static void AddToControl(ControlIdMode controlIdMode, ControlOrientation controlOrientation, string controlSearch, string souceUri, FrameworkElement hostElement)
        {
            DependencyObject targetControl;
            // Any mode other than the two tooltip modes falls through to the name search.
            switch (controlIdMode)
            {
                case ControlIdMode.ExactToolTip:
                    targetControl = FindNameOrToolTipRecursive(hostElement, controlSearch, true);
                    break;
                case ControlIdMode.FuzzyToolTip:
                    targetControl = FindNameOrToolTipRecursive(hostElement, controlSearch, false);
                    break;
                case ControlIdMode.Name:
                default:
                    targetControl = FindByNameRecursive(hostElement, controlSearch);
                    break;
            }

            if (targetControl == null)
            {
                return;
            }

            // Vertical orientation opens the popup below the target; any other orientation opens
            // it to the right.
            var placementMode = PlacementMode.Right;
            if (controlOrientation == ControlOrientation.Vertical)
            {
                placementMode = PlacementMode.Bottom;
            }

            // When the host is a ContentControl whose Content is a Panel, every tooltip goes into
            // that one panel; otherwise the nearest Panel ancestor of the target in the visual
            // tree is used.
            var targetControlParent = (hostElement as ContentControl)?.Content as Panel ?? targetControl.FindVisualAncestor<Panel>();
            if (targetControlParent == null)
            {
                return;
            }

            // A tooltip already in the panel for this same target is reused, which keeps repeated
            // loads from stacking duplicates; its DataContext must be an EnhancedTooltipVm or the
            // cast throws.
            var enhancedTooltips = targetControlParent.Children.OfType<EnhancedTooltip>().Where((tooltip) => tooltip.PlacementTarget == targetControl);
            if (enhancedTooltips.Any())
            {
                ((EnhancedTooltipVm)enhancedTooltips.First().DataContext).ToolTipSourceUri = souceUri;
                return;
            }

            var tooltipVm = new EnhancedTooltipVm(targetControl, controlOrientation, souceUri);
            // The new tooltip gets its placement, its view model and a name such as
            // EnhancedTooltipHost1, then EnhancedTooltipHost2 and so on, numbered across every
            // host this class has processed.
            var enhancedTooltip = new EnhancedTooltip((UIElement)targetControl)
            {
                Name = string.Format("EnhancedTooltipHost{0}", iterator),
                Placement = placementMode,
                DataContext = tooltipVm
            };
            iterator++;
            targetControlParent.Children.Add(enhancedTooltip);

            // With the default enable of false, this turns the target's standard tooltips off so
            // they do not open alongside the enhanced one.
            if (RegistryConfig.GetValue(BoolItem.EnableEnhancedTooltips))
            {
                ToggleToolTips(targetControl);
            }
        }

        /// <summary>
        /// Recursive method that looks at the DependencyObject's Template and its VisualTree for children
        /// </summary>
        public static void ToggleToolTips(DependencyObject dependencyObject, bool enable = false)
        {
            ToolTipService.SetIsEnabled(dependencyObject, enable);
            if (!(dependencyObject is Control control))
            {
                return;
            }

            // Only Controls with a template that has content go further, and a ScrollViewer's
            // template is never entered.
            if (control.Template == null || !control.Template.HasContent || control is ScrollViewer)
            {
                return;
            }

            var content = control.Template.LoadContent() as DependencyObject;
            if (content == null)
            {
                return;
            }

            // The root of the tree built by LoadContent is toggled first, then each descendant
            // that FindChildrenInVisualTree returns, each through this same recursion, so
            // templates of nested controls are walked too.
            ToggleToolTips(content, enable);
            var children = content.FindChildrenInVisualTree<DependencyObject>();

            if (children != null)
            {
                foreach (var child in children)
                {
                    if (child != null)
                    {
                        ToggleToolTips(child, enable);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order search of the visual tree that returns the first element whose
        /// ToolTip is a string matching searchText, so an ancestor wins over its descendants and
        /// earlier children over later ones; tooltips set to objects rather than strings never
        /// match.
        /// </summary>
        private static DependencyObject FindNameOrToolTipRecursive(DependencyObject dependencyObject, string searchText, bool exactMatch = true)
        {
            var toolTip = ToolTipService.GetToolTip(dependencyObject) as string;
            // Exact mode needs the whole string to be equal; fuzzy mode also accepts a tooltip
            // that contains the text, case-sensitively, so searching Crop matches a tooltip of
            // Crop image but not one of crop.
            if (toolTip == searchText || (!exactMatch && toolTip?.Contains(searchText) == true))
            {
                return dependencyObject;
            }

            var childrenCount = VisualTreeHelper.GetChildrenCount(dependencyObject);
            for (var i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(dependencyObject, i);
                var result = FindNameOrToolTipRecursive(child, searchText, exactMatch);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks, in this order, the element's own Name, an element-valued ToolTip, the control's
        /// template, then menu items, a popup's child or the plain visual children, and returns the
        /// first hit.
        /// </summary>
        private static DependencyObject FindByNameRecursive(DependencyObject dependencyObject, string name)
        {
            if (dependencyObject is FrameworkElement frameworkElement)
            {
                if (frameworkElement.Name == name)
                {
                    return dependencyObject;
                }

                // A ToolTip set to an element rather than text is searched as its own subtree,
                // since it does not appear among the owner's visual children.
                if (frameworkElement.ToolTip is DependencyObject toolTip)
                {
                    var toolTipResult = FindByNameRecursive(toolTip, name);
                    if (toolTipResult != null)
                    {
                        return toolTipResult;
                    }
                }
            }

            if (dependencyObject is Control control && control.Template != null && control.Template.HasContent)
            {
                // FindName here looks in the template as applied to this control.
                var templateResult = control.Template.FindName(name, control);
                if (templateResult != null)
                {
                    return templateResult as DependencyObject;
                }

                if (!(control is ScrollViewer))
                {
                    // If that misses, a new copy of the template tree is built with LoadContent
                    // and searched by name, except for a ScrollViewer; a hit found here belongs to
                    // that copy.
                    var contentResult = (control.Template.LoadContent() as FrameworkElement)?.FindName(name);
                    if (contentResult != null)
                    {
                        return contentResult as DependencyObject;
                    }
                }
            }

            // Menus and menu items are searched only through those of their Items that are
            // DependencyObjects, not through their visual children, and return null when none
            // match; nested submenus are reached through the MenuItem case.
            if (dependencyObject is Menu menu)
            {
                foreach (var item in menu.Items)
                {
                    var itemObject = item as DependencyObject;
                    var result = itemObject == null ? null : FindByNameRecursive(itemObject, name);
                    if (result != null)
                    {
                        return result;
                    }
                }

                return null;
            }

            if (dependencyObject is MenuItem menuItem)
            {
                foreach (var item in menuItem.Items)
                {
                    var itemObject = item as DependencyObject;
                    var result = itemObject == null ? null : FindByNameRecursive(itemObject, name);
                    if (result != null)
                    {
                        return result;
                    }
                }

                return null;
            }

            // A Popup's content lives in a separate tree, so only its Child is searched.
            if (dependencyObject is Popup popup)
            {
                return popup.Child == null ? null : FindByNameRecursive(popup.Child, name);
            }

            // Any other element falls back to a depth-first walk of its visual children.
            var childrenCount = VisualTreeHelper.GetChildrenCount(dependencyObject);
            for (var i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(dependencyObject, i);
                var result = FindByNameRecursive(child, name);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }


        /// <summary>
        /// Starts at 1 and is shared by all AddToControl calls without ever being reset, so tooltip
        /// names stay distinct across hosts.
        /// </summary>
        private static int iterator = 1;
    }
}
