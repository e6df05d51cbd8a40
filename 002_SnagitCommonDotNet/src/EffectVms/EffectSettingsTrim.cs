/*
 * Holds trim effect settings as notifying properties: an AutoTrim flag that defaults to false, and
 * Left, Top, Right and Bottom integers that each default to zero. Nothing here checks or relates
 * the values.
 */
using System;

namespace SnagitCommonDotNet.EffectVms
{
    [Serializable]
    public class EffectSettingsTrim : EffectSettings
    {
        private bool autoTrim;
        private int left;
        private int top;
        private int right;
        private int bottom;

        public bool AutoTrim { get => autoTrim; set => SetProperty(ref autoTrim, value); }

        public int Left { get => left; set => SetProperty(ref left, value); }
        public int Top { get => top; set => SetProperty(ref top, value); }
        public int Right { get => right; set => SetProperty(ref right, value); }
        public int Bottom { get => bottom; set => SetProperty(ref bottom, value); }
    }
}
