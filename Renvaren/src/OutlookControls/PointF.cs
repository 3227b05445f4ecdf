// Stand-in: the point type of the Outlook controls' SVG namespace, which the program's chart
// cross-line helpers return; no file held it.
namespace Renvaren.Controls.OutlookControls.SVG
{
    /// <summary>A point with float coordinates.</summary>
    public struct PointF
    {
        public float X;
        public float Y;

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}
