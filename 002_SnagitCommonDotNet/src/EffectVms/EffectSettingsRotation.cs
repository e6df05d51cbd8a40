/*
 * Holds a rotation angle and a ResizeImage flag as bindable properties; the angle starts at 0 with
 * no range check, and ResizeImage starts on.
 */
using Newtonsoft.Json;
using System;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsRotation: EffectSettings
    {
        public int Angle
        {
            get => _angle;

            set => SetProperty(ref _angle, value, nameof(Angle));
        }
        #region Public Properties

        public bool ResizeImage
        {
            get => _resizeImage;

            set => SetProperty(ref _resizeImage, value, nameof(ResizeImage));
        }

        #endregion



        #region Private Fields

        private int _angle;
        private bool _resizeImage = true;

        #endregion
    }
}
