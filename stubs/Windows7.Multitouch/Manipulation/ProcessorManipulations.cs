// Replacement for the Windows7.Multitouch library's manipulation kinds.
using System;

namespace Windows7.Multitouch.Manipulation
{
    /// <summary>
    /// The manipulations a ManipulationProcessor reports; one left out is reported as no change.
    /// </summary>
    [Flags]
    public enum ProcessorManipulations
    {
        TranslateX = 1,
        TranslateY = 2,
        Rotate = 4,
        Scale = 8,
        All = TranslateX | TranslateY | Rotate | Scale
    }
}
