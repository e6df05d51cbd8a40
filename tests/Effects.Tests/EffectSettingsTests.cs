/*
 * Checks how the effect settings view models react to changes: each test builds its own settings
 * object, sets properties or runs commands, and asserts the values that depend on them. The tests
 * cover ranges reset by a type change, linked scale percentages, clamping, replacement commands,
 * cloned colours and commands, and a BinaryFormatter round trip. The comment on the class lists
 * the types that cannot be built or saved under Mono, and no test here creates
 * DefaultEffectSettings or serialises an effect holding a colour.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SnagitCommonDotNet;
using SnagitCommonDotNet.EffectVms;
using WPFCommonViewModel.Command;
using Xunit;

namespace Effects.Tests
{
    // Under Mono: EffectSettingsImageResolution reads the screen DPI through user32, so neither it nor
    // DefaultEffectSettings (which builds one) can be created; InteropColor and CaptionOptions declare
    // members of PresentationCore's Color, so BinaryFormatter cannot save an effect holding a colour.
    public class EffectSettingsTests
    {
        /// <summary>
        /// Turns a colour into an (alpha, red, green, blue) tuple, so that one Assert.Equal
        /// compares all four channel values at once.
        /// </summary>
        private static (int, int, int, int) Argb(InteropColor color) => (color.Alpha, color.Red, color.Green, color.Blue);

        [Theory]
        [InlineData(FilterType.Soften, 3, 1, 11)]
        [InlineData(FilterType.Sharpen, 15, 0, 100)]
        [InlineData(FilterType.Opacity, 100, 0, 100)]
        [InlineData(FilterType.Monochrome, 85, 0, 100)]
        [InlineData(FilterType.Invert, 42, 0, 100)]
        public void ChangingTheFilterResetsIntensityAndItsRange(FilterType type, int intensity, int minimum, int maximum)
        {
            // Intensity is set before the filter type, so each row checks the value the type
            // change leaves behind; for example, Soften turns 42 into 3 and sets the range to 1
            // through 11.
            var filter = new EffectSettingsFilter { Intensity = 42 };
            filter.CurrentFilterType = type;
            Assert.Equal((intensity, minimum, maximum), (filter.Intensity, filter.IntensityMinimum, filter.IntensityMaximum));
        }

        [Theory]
        [InlineData(EdgeType.Torn, 5, 7)]
        [InlineData(EdgeType.Wave, 8, 9)]
        [InlineData(EdgeType.Saw, 25, 100)]
        [InlineData(EdgeType.Fade, 80, 100)]
        [InlineData(EdgeType.Bevel, 20, 100)]
        public void ChangingTheEdgeTypeResetsSizeAndItsMaximum(EdgeType type, double size, double maximum)
        {
            // Size is set before the edge type, so each row shows the size and maximum that the
            // type sets; for example, Wave gives size 8 capped at 9, and Saw gives 25 of 100.
            var edge = new EffectSettingsEdge { Size = 5 };
            edge.Type = type;
            Assert.Equal((size, maximum), (edge.Size, edge.SizeMaximum));
        }

        [Fact]
        public void SwitchingPerspectiveToShearZeroesTheAmountsAndNarrowsTheRange()
        {
            // Non-zero amounts of opposite sign are set first, so the switch to Shear can be seen
            // zeroing both and bounding them to -45 through 45.
            var settings = new EffectSettingsPerspectiveShear { Horizontal = 30, Vertical = -20 };
            settings.Type = PerspectiveType.Shear;
            Assert.Equal((0d, 0d, -45d, 45d), (settings.Horizontal, settings.Vertical, settings.PerspectiveMinimum, settings.PerspectiveMaximum));
        }

        [Fact]
        public void ALockedAspectRatioMovesBothPercentagesTogether()
        {
            // A new scale object already keeps the aspect ratio, because setting only the width
            // moves the height to 50. Each later set mirrors onto the other side until the lock is
            // turned off, after which a width of 30 leaves the height at 80.
            var scale = new EffectSettingsScale { ScalePercentageWidth = 50 };
            Assert.Equal(50, scale.ScalePercentageHeight);
            scale.ScalePercentageHeight = 80;
            Assert.Equal(80, scale.ScalePercentageWidth);
            scale.KeepAspectRatio = false;
            scale.ScalePercentageWidth = 30;
            Assert.Equal(80, scale.ScalePercentageHeight);
        }

        [Theory]
        [InlineData(50, 100)]
        [InlineData(250, 250)]
        [InlineData(500, 400)]
        public void MagnificationIsClampedTo100Through400(double value, double expected)
        {
            // Out-of-range values snap to the nearest bound: 50 becomes 100, 500 becomes 400, and
            // 250 passes through unchanged.
            Assert.Equal(expected, new EffectSettingsSpotlightMagnify { Magnification = value }.Magnification);
        }

        [Fact]
        public void NewColorReplacementsGoFirstAndDeleteRemovesTheGivenOne()
        {
            var settings = new EffectSettingsColorReplacement();
            // Each run of the add command inserts a new replacement at index 0, so the first one
            // created sits at index 1 after the second add. A new entry's NewColor is opaque
            // white.
            settings.AddNewColorReplacementCommand.Execute(null);
            var first = settings.ColorReplacements[0];
            settings.AddNewColorReplacementCommand.Execute(null);
            Assert.Same(first, settings.ColorReplacements[1]);
            Assert.Equal((255, 255, 255, 255), Argb(first.NewColor));
            // Delete takes the replacement object itself as its parameter and removes that entry,
            // which leaves one of the two.
            settings.DeleteColorReplacementCommand.Execute(first);
            Assert.DoesNotContain(first, settings.ColorReplacements);
            Assert.Single(settings.ColorReplacements);
        }

        [Fact]
        public void ToleranceIsTheRestOfAccuracyAndNeedsAVisibleOldColor()
        {
            // Tolerance and ColorAccuracy add up to 100, so a tolerance of 30 gives an accuracy of
            // 70. The default old colour leaves tolerance enabled, while an old colour with alpha
            // 0 turns it off.
            var replacement = new EffectColorReplacement { Tolerance = 30 };
            Assert.Equal((70d, true), (replacement.ColorAccuracy, replacement.IsToleranceEnabled));
            replacement.OldColor = new InteropColor { Alpha = 0 };
            Assert.False(replacement.IsToleranceEnabled);
        }

        [Fact]
        public void ClonesKeepColourAlpha()
        {
            // Each colour gets a different alpha, so the test shows each one lands in its own slot
            // in the clone. NotSame shows that the clone holds new colour objects rather than
            // shared ones.
            var border = new EffectSettingsBorder();
            (border.MainColor.Alpha, border.HighlightColor.Alpha, border.ShadowColor.Alpha) = (10, 20, 30);
            var borderClone = (EffectSettingsBorder)border.Clone();
            Assert.Equal((10, 20, 30), (borderClone.MainColor.Alpha, borderClone.HighlightColor.Alpha, borderClone.ShadowColor.Alpha));
            Assert.NotSame(border.MainColor, borderClone.MainColor);
            var shadow = new EffectSettingsShadow { Color = new InteropColor { Alpha = 40 } };
            Assert.Equal(40, ((EffectSettingsShadow)shadow.Clone()).Color.Alpha);
            var watermark = new EffectSettingsWatermark { TransparentColor = new InteropColor { Alpha = 0 } };
            Assert.Equal(0, ((EffectSettingsWatermark)watermark.Clone()).TransparentColor.Alpha);
            // The clone keeps the transparent old colour, which shows through IsToleranceEnabled
            // staying false, and it keeps the new colour's alpha of 50.
            var replacement = new EffectColorReplacement { OldColor = new InteropColor { Alpha = 0 }, NewColor = new InteropColor { Alpha = 50 } };
            var replacementClone = replacement.Clone();
            Assert.Equal((false, 50), (replacementClone.IsToleranceEnabled, replacementClone.NewColor.Alpha));
        }

        [Fact]
        public void ACommandSetOnACloneReachesOnlyTheClonesBorderAndShadow()
        {
            // One command object is set on each clone and passes down to that clone's Border and
            // Shadow sub-settings. The source object's sub-settings stay null, so the clone does
            // not share them.
            var command = new RelayCommand<bool>(_ => { });
            var edge = new EffectSettingsEdge();
            var edgeClone = (EffectSettingsEdge)edge.Clone();
            edgeClone.KeepControlOpenCommand = command;
            Assert.Equal((command, command), (edgeClone.Border.KeepControlOpenCommand, edgeClone.Shadow.KeepControlOpenCommand));
            Assert.Null(edge.Border.KeepControlOpenCommand);
            var perspective = new EffectSettingsPerspectiveShear();
            var perspectiveClone = (EffectSettingsPerspectiveShear)perspective.Clone();
            perspectiveClone.KeepControlOpenCommand = command;
            Assert.Equal((command, command), (perspectiveClone.Border.KeepControlOpenCommand, perspectiveClone.Shadow.KeepControlOpenCommand));
            Assert.Null(perspective.Shadow.KeepControlOpenCommand);
        }

        [Fact]
        public void AnEffectIsSavedAndLoadedBack()
        {
            // Only numeric and flag values are set on the saved effect. ResizeCanvas is never set
            // here yet must read back as true, so a value the test did not set also has to survive
            // the round trip.
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, new EffectSettingsSpotlightMagnify { Magnification = 250, Dim = 40, HasDropShadow = true });
                // Deserialize reads from the current position, so the stream is rewound to the
                // start after writing.
                stream.Position = 0;
                var loaded = (EffectSettingsSpotlightMagnify)formatter.Deserialize(stream);
                Assert.Equal((250d, 40d, true, true), (loaded.Magnification, loaded.Dim, loaded.HasDropShadow, loaded.ResizeCanvas));
            }
        }
    }
}
