// Replacement for the Windows7.Multitouch library's manipulation event data.
using System;
using System.Drawing;

namespace Windows7.Multitouch.Manipulation
{
    public class ManipulationDeltaEventArgs : EventArgs
    {
        internal ManipulationDeltaEventArgs(SizeF translationDelta, float rotationDelta, float scaleDelta)
        {
            TranslationDelta = translationDelta;
            RotationDelta = rotationDelta;
            ScaleDelta = scaleDelta;
        }

        /// <summary>
        /// Change of the contacts' centre.
        /// </summary>
        public SizeF TranslationDelta { get; private set; }

        /// <summary>
        /// Mean turn of the contacts about their centre, in radians; positive turns clockwise on
        /// a y-down screen.
        /// </summary>
        public float RotationDelta { get; private set; }

        /// <summary>
        /// Factor of the contacts' mean distance from their centre; 1 is no change.
        /// </summary>
        public float ScaleDelta { get; private set; }
    }
}
