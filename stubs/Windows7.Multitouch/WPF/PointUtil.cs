// Replacement for the Windows7.Multitouch library's point conversion.
using System.Drawing;

namespace Windows7.Multitouch.WPF
{
    public static class PointUtil
    {
        public static PointF ToDrawingPointF(System.Windows.Point point)
        {
            return new PointF((float)point.X, (float)point.Y);
        }
    }
}
