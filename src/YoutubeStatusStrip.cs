/*
 * A status strip that paints normally, then draws a one-pixel gray line across its top edge.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Fenvivan
{
    class YoutubeStatusStrip : StatusStrip
    {
        public YoutubeStatusStrip()
        {

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The pen is disposed after the single line is drawn.
            using (Pen p = new Pen(Color.FromArgb(170, 170, 170)))
                e.Graphics.DrawLine(p, Point.Empty, new Point(this.Width - 1, 0));
        }
    }
}
