using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenvivan
{
	/// <summary>
	/// A control that mimic's Microsoft Office 2007's button.
	/// </summary>
	public class YoutubeButton : Control
	{
		#region Fields
		private bool _mouseDown = false;
		private bool _hasHover = false;
		Font drawFont = new Font("Arial", 9f, FontStyle.Bold);
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new instance of the YoutubeButton.
		/// </summary>
		public YoutubeButton()
		{
			// User painting with double buffering and a transparent back colour lets OnPaint draw
			// the rounded face over the parent without flicker. Selectable lets the button take
			// focus, which drives the hover border.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
				ControlStyles.Selectable |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);

			// Transparent so the corners outside the rounded path show the parent behind them.
			this.BackColor = Color.Transparent;

			//Set default values
			this.VerticalPadding = 8;
			this.HorizontalPadding = 10;
			this.Cursor = Cursors.Hand;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The amount of padding from the text to the top and bottom of the button.
		/// </summary>
		public int VerticalPadding { get; set; }
		/// <summary>
		/// The amount of padding from the text to the left and right of the button.
		/// </summary>
		public int HorizontalPadding { get; set; }
		/// <summary>
		/// The default size of the control when it's created.
		/// </summary>
		protected override Size DefaultSize
		{
			// Size used when the button is created without an explicit size.
			get { return new Size(112, 32); }
		}
		/// <summary>
		/// Indicates whether the control will automatically AutoSize itself based on it's Text.
		/// </summary>
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				base.AutoSize = value;
				// Measures with drawFont, the same font OnPaint draws with. For example, text 80.4
				// by 14.2 with padding 8 gives 81 + 22 = 103 wide and 15 + 16 + 2 = 33 high.
				using Graphics g = this.CreateGraphics();
				SizeF stringSize = g.MeasureString(this.Text, this.drawFont);
				this.Size = new Size((int)Math.Ceiling(stringSize.Width) + 2 * this.HorizontalPadding + 2, (int)Math.Ceiling(stringSize.Height) + (2 * this.VerticalPadding) + 2);
			}
		}
		/// <summary>
		/// The Text property of the control.
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Resizes only when AutoSize is on, but always repaints so the new text shows.
				if (this.AutoSize)
				{
					using Graphics g = this.CreateGraphics();
					SizeF stringSize = g.MeasureString(this.Text, this.drawFont);
					this.Size = new Size((int)Math.Ceiling(stringSize.Width) + 20, (int)Math.Ceiling(stringSize.Height) + (2 * this.VerticalPadding));
				}
				this.Invalidate();
			}
		}
		#endregion

		#region Overrides
		//Let paint know the mouse is down
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this._mouseDown = true;
			this.Invalidate();
		}

		//Let paint know the mouse is up
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this._mouseDown = false;
			this.Invalidate();
		}

		//Resets and calls invalidate to repaint for focus change
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Focus counts as hover, so a button reached by keyboard keeps the highlighted border.
			this._hasHover = true;
			this.Invalidate();
		}
		//Resets and calls invalidate to repaint for focus change
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this._hasHover = false;
			this.Invalidate();
		}
		//Resets and calls invalidate to repaint for focus change
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this._hasHover = true;

			this.Invalidate();
		}
		//Resets and calls invalidate to repaint for focus change
		protected override void OnMouseLeave(EventArgs e)
		{
			//Only negate if we don't have focus
			base.OnMouseLeave(e);
			// A focused button keeps its highlight after the pointer leaves.
			if (!this.Focused)
			{
				this._hasHover = false;

				this.Invalidate();
			}

		}
		/// <summary>
		/// Same height as the AutoSize formula in OnPaint: font height, padding above and below,
		/// and 2 for the 1px border lines. Font height 15 with padding 5 gives 27.
		/// </summary>
		public int GetHeight()
		{
			return drawFont.Height + 2 * VerticalPadding + 2;
		}
		//Paint whole button
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			//Measure text for autosize, regardless of if autosize is on or not

			SizeF stringSize = e.Graphics.MeasureString(this.Text, this.drawFont);

			//Calculate size for autosize

			if (this.AutoSize)
			{

				// Setting Size inside paint causes a resize, and ResizeRedraw repaints. This
				// settles once the size equals the measured size.
				this.Size = new Size((int)Math.Ceiling(stringSize.Width) + 2 * this.HorizontalPadding + 2, (int)Math.Ceiling(stringSize.Height) + (2 * this.VerticalPadding) + 2);

			}

			//Get rounded rectangle path (3px x and y roundness)

			using GraphicsPath rectPath = new GraphicsPath();

			// The path is traced clockwise from the top left with 3px corner arcs. The right and
			// bottom edges sit at Width-1 and Height-1 so the 1px border stays inside the client
			// area.
			rectPath.AddArc(new Rectangle(new Point(0, 0), new Size(3, 3)), 180, 90);

			rectPath.AddLine(new Point(3, 0), new Point(this.Width - 4, 0));

			rectPath.AddArc(new Rectangle(new Point(this.Width - 4, 0), new Size(3, 3)), 270, 90);

			rectPath.AddLine(new Point(this.Width - 1, 3), new Point(this.Width - 1, this.Height - 4));

			rectPath.AddArc(new Rectangle(new Point(this.Width - 4, this.Height - 4), new Size(3, 3)), 0, 90);

			rectPath.AddLine(new Point(this.Width - 4, this.Height - 1), new Point(3, this.Height - 1));

			rectPath.AddArc(new Rectangle(new Point(0, this.Height - 4), new Size(3, 3)), 90, 90);

			rectPath.AddLine(new Point(0, this.Height - 4), new Point(0, 3));

			rectPath.CloseFigure();

			//Set clip and smoothing mode

			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Clips the background and text to the rounded shape so the corners stay transparent.
			e.Graphics.SetClip(rectPath);
			//Draw background

			LinearGradientBrush bBrush = new LinearGradientBrush(this.ClientRectangle, Color.FromArgb(250, 250, 250), Color.FromArgb(220, 220, 220), 90f);
			// A pressed button gets a flatter gradient.
			if (this._mouseDown)
			{

				bBrush.Dispose();
				bBrush = new LinearGradientBrush(this.ClientRectangle, Color.FromArgb(240, 240, 240), Color.FromArgb(230, 230, 230), 90f);

			}
			e.Graphics.FillRectangle(bBrush, this.ClientRectangle);
			bBrush.Dispose();

			//Draw text

			using StringFormat format = new StringFormat();

			format.Alignment = StringAlignment.Center;

			format.LineAlignment = StringAlignment.Center;

			Color textColor = Color.FromArgb(50, 50, 50);

			if (!this.Enabled)
			{

				textColor = Color.FromArgb(150, 150, 150);

			}

			// The text box is inset by the padding plus the 1px border on each side, and the text
			// is centred in it.
			using SolidBrush textBrush = new SolidBrush(textColor);
			e.Graphics.DrawString(this.Text, this.drawFont, textBrush, new RectangleF(new Point(this.HorizontalPadding + 1, this.VerticalPadding + 1), new Size(this.Width - (2 * this.HorizontalPadding) - 2, this.Height - (2 * this.VerticalPadding) - 2)), format);

			//Draw border

			e.Graphics.ResetClip();

			// The clip is reset to an unbounded region first so the pen stroke along the path edge
			// is not cut off.
			Pen borderPen = new Pen(Color.FromArgb(204, 204, 204), 1);

			if (this._hasHover)
			{
				borderPen.Dispose();
				borderPen = new Pen(Color.FromArgb(204, 50, 44), 1);

			}

			// Checked last, so the pressed colour wins over the hover colour.
			if (this._mouseDown)
			{

				borderPen.Dispose();
				borderPen = new Pen(Color.FromArgb(170, 170, 170), 1);

			}

			e.Graphics.DrawPath(borderPen, rectPath);
			borderPen.Dispose();
		}
		#endregion
	}
}
