// Stand-in for the Windows7.Multitouch library's digitizer query: asks Windows through user32.
using System.Runtime.InteropServices;

namespace Windows7.Multitouch.Handler
{
    public static class DigitizerCapabilities
    {
        private const int SM_DIGITIZER = 94;
        private const int NID_MULTI_INPUT = 0x40;
        private const int NID_READY = 0x80;

        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int index);

        /// <summary>
        /// True when the digitizer takes several contacts at once and is ready for input.
        /// </summary>
        public static bool IsMultiTouchReady
        {
            get
            {
                int flags = NID_MULTI_INPUT | NID_READY;
                return (GetSystemMetrics(SM_DIGITIZER) & flags) == flags;
            }
        }
    }
}
