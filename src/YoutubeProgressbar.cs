/*
 * Paints a progress bar: a rounded rectangle filled with a vertical grey gradient, with a coloured
 * gradient covering the left part in proportion to Value. Setting Value repaints. OnPaint clips
 * both fills to the rounded outline, then draws that outline as the border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Fenvivan
{
    public class YoutubeProgressbar : Control
    {
        private int _value;

        /// <summary>
        /// Value is read as a percentage of the width, and no range is enforced.
        /// </summary>
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                this.Invalidate();
            }
        }

        #region Constructors

        public YoutubeProgressbar()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            this.BackColor = Color.Transparent;
            this.Value = 0;
        }

        #endregion

        #region Properties

        protected override Size DefaultSize
        {
            get { return new Size(100, 23); }
        }

        #endregion

        #region Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using GraphicsPath path = new GraphicsPath();

            // The corners are 3-by-3 arcs at 0 and at Width - 4 or Height - 4, with straight edges
            // at Width - 1 and Height - 1.
            path.AddArc(new Rectangle(new Point(0, 0), new Size(3, 3)), 180, 90);
            path.AddLine(new Point(3, 0), new Point(Width - 4, 0));

            path.AddArc(new Rectangle(new Point(Width - 4, 0), new Size(3, 3)), 270, 90);
            path.AddLine(new Point(Width - 1, 3), new Point(Width - 1, Height - 4));

            path.AddArc(new Rectangle(new Point(Width - 4, Height - 4), new Size(3, 3)), 0, 90);
            path.AddLine(new Point(Width - 4, Height - 1), new Point(3, Height - 1));

            path.AddArc(new Rectangle(new Point(0, Height - 4), new Size(3, 3)), 90, 90);
            path.AddLine(new Point(0, Height - 4), new Point(0, 3));

            path.CloseFigure();

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Clipping to the outline keeps both rectangular fills inside the rounded corners.
            e.Graphics.SetClip(path);

            using LinearGradientBrush brs = new LinearGradientBrush(this.ClientRectangle, Color.Black, Color.Black, 90);
            ColorBlend cbl = new ColorBlend();

            cbl.Positions = new float[]{ 0, 0.5F, 1};
            cbl.Colors = new Color[] { Color.FromArgb(204, 204, 204), Color.FromArgb(170, 170, 170), Color.FromArgb(204, 204, 204) };
            brs.InterpolationColors = cbl;

            e.Graphics.FillRectangle(brs, this.ClientRectangle);

            using LinearGradientBrush bw = new LinearGradientBrush(new Rectangle(new Point(0, 0), new Size(this.Width, this.Height)), Color.FromArgb(203, 50, 44), Color.FromArgb(149, 37, 32), 90);
            // Fill width is Width * Value / 100 rounded up. For example, Width 250 and Value 33
            // give 82.5, drawn as 83 pixels. The clip keeps a Value above 100 within the bar.
            e.Graphics.FillRectangle(bw, new Rectangle(Point.Empty, new Size((int)Math.Ceiling((double)this.Width * this._value / 100), this.Height)));

            // The clip is reset before the border, so the clip does not cut the outline pen.
            e.Graphics.ResetClip();
            using Pen p = new Pen(Color.FromArgb(170, 170, 170), 1);

            e.Graphics.DrawPath(p, path);
        }

        #endregion
    }
}
