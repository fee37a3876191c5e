/*
 * Holds data about one detected region: its position, bounding box, center, group and pixel count,
 * along with amplitude and gradient totals and per-channel colour statistics.
 */
using System;

namespace ObbeTec
{
    public class TMaxInfo
    {
        /// <summary>
        /// Starts false, so a new instance counts as not valid until code sets this field.
        /// </summary>
        public bool valid = false;
        public int col, lin;
        public int top, bottom, left, right;
        public int centerCol, centerLin;
        public int group;
        public int nrPxGroup;
        public float acumGradAmp;
        public int maxAmplitude, minAmplitude;
        /// <summary>
        /// Each minimum starts at Int32.MaxValue and each maximum at 0, so the first sample of 0 to
        /// Int32.MaxValue replaces both.
        /// </summary>
        public int red_minAmplitude_original = Int32.MaxValue;
        public int red_maxAmplitude_original = 0;
        public int green_minAmplitude_original = Int32.MaxValue;
        public int green_maxAmplitude_original = 0;
        public int blue_minAmplitude_original = Int32.MaxValue;
        public int blue_maxAmplitude_original = 0;
        public int meanAmplitude;
        public int changed;
        public long acumAmplitude;
        public int threshold;
        public int redAcum_original;
        public int greenAcum_original;
        public int blueAcum_original;
    }
}
