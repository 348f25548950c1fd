/*
 * Shows one search result: a cover image with the video's duration, a title and artist drawn in
 * OnPaint, and three buttons that queue the video for download, open its link or show a preview.
 * Prepare needs the item to sit in a YoutubeSearchListviewItemContainer whose parent is a
 * YoutubeSearchListview, because it reads the parent's width and wires each button's mouse wheel
 * to the list view. Remove also walks up to that list view and passes an index taken from
 * DefaultY. AddFirst and RemoveFirst switch off or restore the separator line at the top.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Threading;

namespace Fenvivan
{
	public class YoutubeSearchListviewItem : Control
	{
		#region Fields
		private YoutubeVideo Video;
		/// <summary>
		/// False until AddFirst is called, so the separator line is drawn by default.
		/// </summary>
		private bool isFirst;
		/// <summary>
		/// Remove divides this value by the item height to get the index, so it has to stay a
		/// multiple of that height.
		/// </summary>
		private int _defaultY;
		private frmMain mainForm;
		/// <summary>
		/// The initializer sets VerticalPadding before AutoSize. The AutoSize setter then sizes the
		/// button from its text: width = ceil(text width) + 2*10 + 2 and height = ceil(text height)
		/// + 2*5 + 2, so text measuring 100.3 by 14.2 gives 123 by 27.
		/// </summary>
		private YoutubeButton downloadButton = new YoutubeButton() { VerticalPadding = 5, Text = "Add to download list", AutoSize = true };
		private YoutubeButton openButton = new YoutubeButton() { VerticalPadding = 5, Text = "Open in browser", AutoSize = true };
		private YoutubeButton previewButton = new YoutubeButton() { VerticalPadding = 5, Text = "Show preview", AutoSize = true };
		#endregion

		#region Properties
		/// <summary>
		/// The vertical position of the item inside its container.
		/// </summary>
		public int DefaultY
		{
			get
			{
				return _defaultY;
			}
			set
			{
				_defaultY = value;
				// Goes through setLocation so the position can be changed from a thread other than
				// the UI thread.
				setLocation(new Point(0, _defaultY));
			}
		}
		#endregion

		#region Constructors
		public YoutubeSearchListviewItem(YoutubeVideo pVideo, frmMain pMainForm)
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);
			Video = pVideo;
			mainForm = pMainForm;
		}
		#endregion

		/// <summary>
		/// Call this once, after the item is added to a YoutubeSearchListviewItemContainer inside a
		/// YoutubeSearchListview. Parent gives the width, and the casts throw otherwise. Each call
		/// attaches the handlers again. y is the pixel offset from the top.
		/// </summary>
		public void Prepare(int y)
		{
			this.Location = new Point(0, y);
			_defaultY = y;
			// The fixed height of 111 is the divisor that Remove uses to turn DefaultY into an
			// index.
			this.Size = new Size(this.Parent.Width, 111);

			this.Controls.Add(new YoutubeListviewItemImage(Video.Cover, Video.Duration));

			downloadButton.Click += downloadButton_Click;
			// The button's bottom sits 10 px above the item's bottom. A 27 px button gets y = 111
			// - 10 - 27 = 74. Text and buttons start at x = 180.
			downloadButton.Location = new Point(180, this.Height - 10 - downloadButton.Height);
			// Forwards the wheel to the list view so scrolling keeps working while the pointer is
			// over a button.
			downloadButton.MouseWheel += ((YoutubeSearchListview)((YoutubeSearchListviewItemContainer)this.Parent).Parent).control_MouseWheel;
			this.Controls.Add(downloadButton);

			openButton.Click += openButton_Click;
			// Each button is placed 10 px to the right of the previous button's right edge.
			openButton.Location = new Point(downloadButton.Location.X + downloadButton.Width + 10, this.Height - 10 - openButton.Height);
			openButton.MouseWheel += ((YoutubeSearchListview)((YoutubeSearchListviewItemContainer)this.Parent).Parent).control_MouseWheel;
			this.Controls.Add(openButton);

			previewButton.Click += previewButton_Click;
			previewButton.Location = new Point(openButton.Location.X + openButton.Width + 10, this.Height - 10 - previewButton.Height);
			previewButton.MouseWheel += ((YoutubeSearchListview)((YoutubeSearchListviewItemContainer)this.Parent).Parent).control_MouseWheel;
			this.Controls.Add(previewButton);
		}

		#region Overrides
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		//Paint background, separator, title and artist
		protected override void OnPaint(PaintEventArgs e)
		{
			using LinearGradientBrush bBrush = new LinearGradientBrush(this.ClientRectangle, Color.FromArgb(250, 250, 250), Color.FromArgb(220, 220, 220), 90f);
			e.Graphics.FillRectangle(bBrush, this.ClientRectangle);

			if (!isFirst)
			{
				using Pen p = new Pen(Color.FromArgb(170, 170, 170));
				e.Graphics.DrawLine(p, new Point(0, 0), new Point(this.Width - 1, 0));
			}

			using Font titleFont = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
			using Font artistFont = new Font(this.Font.FontFamily, 10f);
			using SolidBrush textBrush = new SolidBrush(Color.FromArgb(100, 100, 100));

			// The title may take the width minus a 180 px left margin and a 10 px right margin,
			// and at most two lines of its font. The artist line gets one line.
			SizeF titleSize = e.Graphics.MeasureString(Video.Title, titleFont, new SizeF(this.Width - 180 - 10, 2 * titleFont.Height));
			SizeF artistSize = e.Graphics.MeasureString("By: " + Video.Artist, artistFont, new SizeF(this.Width - 180 - 10, artistFont.Height));

			e.Graphics.DrawString(Video.Title, titleFont, textBrush, new RectangleF(new PointF(180f, 11f), new SizeF(titleSize.Width, titleSize.Height)));
			// The artist line is placed 3 px below the measured title height, so a one-line title
			// moves it up.
			e.Graphics.DrawString("By: " + Video.Artist, artistFont, textBrush, new RectangleF(new PointF(180f, 11f + titleSize.Height + 3f), new SizeF(artistSize.Width, artistSize.Height)));
		}
		#endregion

		public void RemoveFirst()
		{
			isFirst = false;
			this.Invalidate();
		}

		public void AddFirst()
		{
			isFirst = true;
			this.Invalidate();
		}

		private void setLocation(Point pPoint)
		{
			// When called off the UI thread, Invoke re-runs this method on the UI thread and waits
			// for it to finish.
			if (this.InvokeRequired)
			{
				this.Invoke(new setLocationDelegate(setLocation), pPoint);
				return;
			}
			this.Location = pPoint;
		}

		private delegate void setLocationDelegate(Point pPoint);

		private void previewButton_Click(object sender, EventArgs e)
		{
			frmPreview preview = new frmPreview();
			// The URL is built from the video ID and asks for autoplay.
			preview.ShowDialog(this, "http://youtube.com/v/" + Video.ID + "&autoplay=1&iv_load_policy=3");
		}

		private void openButton_Click(object sender, EventArgs e)
		{
			Functions.OpenWithShell(Video.Link);
		}

		private void downloadButton_Click(object sender, EventArgs e)
		{
			// AddVideo runs on its own thread so the click returns at once. As a background
			// thread, it does not keep the process alive.
			new Thread(new ThreadStart(() =>
			{
				mainForm.AddVideo(Video, false);
			})) { IsBackground = true }.Start();
		}

		/// <summary>
		/// The index is _defaultY / Height. An item at DefaultY 222 with height 111 removes index
		/// 2.
		/// </summary>
		public void Remove()
		{
			((YoutubeSearchListview)((YoutubeSearchListviewItemContainer)this.Parent).Parent).Remove(_defaultY / this.Height);
		}
	}
}
