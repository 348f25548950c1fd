/*
 * Draws a hand-painted checkbox: a 16-pixel rounded square outline, an inner rounded square that
 * is filled when Checked, and the control's Text to its right. A mouse click flips Checked and
 * then raises CheckedChanged. OnPaint measures the text on every paint, resizes Width to fit it,
 * and builds both squares through roundedPath.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Fenvivan
{
    public class YoutubeCheckbox : Control
    {
        #region Constructors

        public YoutubeCheckbox()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // With StandardDoubleClick off, a quick second click arrives as another click instead
            // of a double-click, so every click toggles the state.
            this.SetStyle(ControlStyles.StandardDoubleClick, false);

            this.Checked = false;
            this.Cursor = Cursors.Hand;
        }

        #endregion

        #region Events

        public event EventHandler CheckedChanged;

        #endregion

        #region Properties

        // Setting it repaints, so a state set in code shows at once.
        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; Invalidate(); }
        }

        private bool _checked;

        protected override Size DefaultSize
        {
            get { return new Size(100, 16); }
        }

        #endregion

        #region Methods
        
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // The state flips before CheckedChanged is raised, so handlers read the new value.
            // Setting Checked directly does not raise the event.
            this.Checked = !this.Checked;

            // The null check skips raising the event when no handler is attached.
            if (this.CheckedChanged != null)
            {
                this.CheckedChanged(this, new EventArgs());
            }

            Invalidate();
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using Font f = new Font("Arial", 9, FontStyle.Regular);
            SizeF size = e.Graphics.MeasureString(this.Text, f);

            // Width follows the text: the measured width is rounded up, then 19 pixels are added
            // for the 16-pixel box and a 3-pixel gap. For example, text measuring 60.3 pixels
            // gives a Width of 80. Because this runs while painting, a new Text changes the width
            // at the next paint.
            this.Width = (int)Math.Ceiling(size.Width) + 19;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            using GraphicsPath path = roundedPath(new Rectangle(Point.Empty, new Size(16, 16)));

            // When checked, a smaller rounded square starting at (2, 2) is filled with a
            // top-to-bottom gradient.
            if (this.Checked)
            {
                using GraphicsPath checkPath = roundedPath(new Rectangle(new Point(2, 2), new Size(14, 14)));

                using LinearGradientBrush b = new LinearGradientBrush(new Rectangle(Point.Empty, new Size(this.Width, f.Height + 6)), Color.FromArgb(203, 50, 44), Color.FromArgb(149, 37, 32), 90);
                e.Graphics.FillPath(b, checkPath);
            }

            using SolidBrush textBrush = new SolidBrush(Color.FromArgb(50, 50, 50));
            // The text starts just past the box and is centred vertically by splitting the spare
            // height evenly.
            e.Graphics.DrawString(this.Text, f, textBrush, new PointF(19, (this.Height - size.Height) / 2));

            using Pen p = new Pen(Color.FromArgb(170, 170, 170), 1);

            e.Graphics.DrawPath(p, path);
        }

        /// <summary>
        /// Builds a closed outline of four 3-by-3 corner arcs joined by straight edges, and the
        /// caller disposes it. Right and bottom edges sit at rect.Width - 1 and rect.Height - 1,
        /// counted from zero, not from rect.X or rect.Y. For the 16-by-16 box, the corners start at
        /// 0 and 12 and the edges lie at 15.
        /// </summary>
        private GraphicsPath roundedPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();

            path.AddArc(new Rectangle(new Point(rect.X, rect.Y), new Size(3, 3)), 180, 90);
            path.AddLine(new Point(rect.X + 3, rect.Y), new Point(rect.Width - 4, rect.Y));

            path.AddArc(new Rectangle(new Point(rect.Width - 4, rect.Y), new Size(3, 3)), 270, 90);
            path.AddLine(new Point(rect.Width - 1, rect.Y + 3), new Point(rect.Width - 1, rect.Height - 4));

            path.AddArc(new Rectangle(new Point(rect.Width - 4, rect.Height - 4), new Size(3, 3)), 0, 90);
            path.AddLine(new Point(rect.Width - 4, rect.Height - 1), new Point(rect.X + 3, rect.Height - 1));

            path.AddArc(new Rectangle(new Point(rect.X, rect.Height - 4), new Size(3, 3)), 90, 90);
            path.AddLine(new Point(rect.X, rect.Height - 4), new Point(rect.X, rect.Y + 3));

            path.CloseFigure();
            return path;
        }

        #endregion
    }
}
