/*
 * Hosts stacked child controls. With no children it paints a centred grey hint caption, and with
 * one or two it draws a horizontal line across its width. Each paint stretches every child to the
 * container's full width. Adding or removing a child repaints, so the caption and line follow the
 * child count.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Fenvivan
{
    public class YoutubeListviewItemContainer : ContainerControl
    {
        public YoutubeListviewItemContainer()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The hint appears only when there are no children, and the early return skips the
            // line and the resize loop.
            if (this.Controls.Count == 0)
            {
                string caption = "Press CTRL + V to paste a link";

                using StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                using Font font = new Font("Arial", 14, FontStyle.Bold);
                using SolidBrush brush = new SolidBrush(Color.FromArgb(170, 170, 170));
                e.Graphics.DrawString(caption, font, brush, ClientRectangle, sf);

                return;
            }
            else if (this.Controls.Count == 1)
            {
                using Pen p = new Pen(Color.FromArgb(170, 170, 170));
                // A line at y = 111 is drawn for one child and one at y = 222 for two. With three
                // or more children no line is drawn.
                e.Graphics.DrawLine(p, new Point (0, 111), new Point (this.Width - 1, 111));
            }
            else if (this.Controls.Count == 2)
            {
                using Pen p = new Pen(Color.FromArgb(170, 170, 170));
                e.Graphics.DrawLine(p, new Point(0, 222), new Point(this.Width - 1, 222));
            }

            foreach (Control ctrl in this.Controls)
            {
                ctrl.Size = new Size(this.Width, ctrl.Height);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            this.Invalidate();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            this.Invalidate();
        }
    }
}
