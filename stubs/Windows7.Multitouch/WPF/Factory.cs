// Stand-in for the Windows7.Multitouch library's touch registration with the OS: WPF already
// raises StylusDown, StylusMove and StylusUp for each finger, each with its own StylusDevice.Id.
using System.Windows;
using System.Windows.Input;

namespace Windows7.Multitouch.WPF
{
    public static class Factory
    {
        /// <summary>
        /// Turns off press-and-hold and flicks on the window, so every finger's moves reach its
        /// handlers as plain stylus events.
        /// </summary>
        public static void EnableStylusEvents(Window window)
        {
            Stylus.SetIsPressAndHoldEnabled(window, false);
            Stylus.SetIsFlicksEnabled(window, false);
        }
    }
}
