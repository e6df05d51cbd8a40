/*
 * Holds watermark effect settings as notifying properties: the image path, offsets, scale, emboss
 * options, overlay, smoothing and an optional transparent color. A command property lets a view
 * pick the file but is kept out of serialization. Clone copies everything while giving the copy
 * its own transparent color object.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using WPFCommonControls;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsWatermark : EffectSettings
    {
        /// <summary>
        /// NonSerialized and the XmlIgnore below keep the command out of binary and XML
        /// serialization, so a deserialized instance has no command until one is set.
        /// </summary>
        [NonSerialized]
        private RelayCommand<EffectSettingsWatermark> selectWatermarkFileCommand;

        /// <summary>
        /// The default path is computed for each instance from the folder of the executing
        /// assembly, pointing into a Templates subfolder beside that assembly's file.
        /// </summary>
        private string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Templates", "SnagIt.png");
        private double horizontalOffset = 10.0;
        private double verticalOffset = 10.0;
        private double imageScale = 100d; // A percentage.
        private bool emboss = true;
        private Direction embossDirection = Direction.NorthEast;
        private double embossDepth = 50.0;
        private bool overlay;
        private bool smoothScale = true;

        private bool useTransparentColor;
        private InteropColor transparentColor = new InteropColor();

        [XmlIgnore]
        public RelayCommand<EffectSettingsWatermark> SelectWatermarkFileCommand
        {
            get => selectWatermarkFileCommand;
            set => SetProperty(ref selectWatermarkFileCommand, value);
        }

        public string FilePath
        {
            get { return filePath; }
            set { SetProperty(ref filePath, value); }
        }

        public double HorizontalOffset { get => horizontalOffset; set => SetProperty(ref horizontalOffset, value); }
        public double VerticalOffset { get => verticalOffset; set => SetProperty(ref verticalOffset, value); }
        public double ImageScale { get => imageScale; set => SetProperty(ref imageScale, value); }
        public bool Emboss { get => emboss; set => SetProperty(ref emboss, value); }
        public Direction EmbossDirection { get => embossDirection; set => SetProperty(ref embossDirection, value); }
        public double EmbossDepth { get => embossDepth; set => SetProperty(ref embossDepth, value); }
        public bool Overlay { get => overlay; set => SetProperty(ref overlay, value); }
        public bool SmoothScale { get => smoothScale; set => SetProperty(ref smoothScale, value); }
        public bool UseTransparentColor { get => useTransparentColor; set => SetProperty(ref useTransparentColor, value); }
        public InteropColor TransparentColor { get => transparentColor; set => SetProperty(ref transparentColor, value); }

        public override EffectSettings Clone()
        {
            var retVal = (EffectSettingsWatermark)MemberwiseClone();
            // MemberwiseClone would leave both objects sharing one InteropColor, so rebuilding it
            // from the channels and alpha separates them. The command and other reference fields
            // stay shallow copies.
            retVal.TransparentColor = new InteropColor(TransparentColor.Red, TransparentColor.Green, TransparentColor.Blue) { Alpha = TransparentColor.Alpha };
            return retVal;
        }
    }
}
