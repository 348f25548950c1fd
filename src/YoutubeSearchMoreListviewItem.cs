/*
 * The "Show More" row shown at the end of the search results list. Prepare places the row at a
 * pixel offset with the parent's width and a height of 111. It then centres a button inside and
 * sends that button's mouse wheel to the list's scroll handler. Clicking the button raises
 * ShowMore. DefaultY moves the row, switching to the UI thread when needed. The isFirst flag hides
 * the top separator line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Fenvivan {
	class YoutubeSearchMoreListviewItem : Control{

		public event EventHandler ShowMore;

		public YoutubeSearchMoreListviewItem() {

			SetStyle(ControlStyles.UserPaint |
					 ControlStyles.ResizeRedraw |
					 ControlStyles.AllPaintingInWmPaint |
					 ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>
		/// Call this only after the row is added to its parent, because it reads Parent.Width. It
		/// also casts the parent chain to YoutubeSearchListviewItemContainer and
		/// YoutubeSearchListview. y is a pixel offset, not a row number.
		/// </summary>
		public void Prepare(int y) {
			Location = new Point(0, y);
			defaultY = y;
			Size = new Size(Parent.Width, 111);


			YoutubeButton showMoreButton = new YoutubeButton { Text = "Show More", AutoSize = true };
			showMoreButton.Click += new EventHandler(showMoreButton_Click);
			// The button is centred on both axes. The vertical centre uses Height - 1, which
			// leaves out the bottom pixel row.
			showMoreButton.Location = new Point(Width / 2 - showMoreButton.Width / 2, (Height - 1) / 2 - showMoreButton.Height / 2);
			showMoreButton.MouseWheel += new MouseEventHandler(((YoutubeSearchListview)(Parent as YoutubeSearchListviewItemContainer).Parent).control_MouseWheel);
			Controls.Add(showMoreButton);
		}
		/// <summary>
		/// ShowMore is raised only if something has subscribed. The sender is this row, not the
		/// button.
		/// </summary>
		void showMoreButton_Click(object sender, EventArgs e) {
			if(ShowMore != null) {
				ShowMore(this, new EventArgs());
			}
		}

		int defaultY = 0;
		public int DefaultY {
			get { return defaultY; }
			// setLocation goes through Invoke when it is called off the UI thread, so DefaultY can
			// be set from a worker thread.
			set {
				defaultY = value;
				setLocation(new Point(0, defaultY));
			}
		}

		bool isFirst = false;

		protected override void OnPaint(PaintEventArgs e) {
			using LinearGradientBrush lgb = new LinearGradientBrush(ClientRectangle, Color.FromArgb(250, 250, 250), Color.FromArgb(220, 220, 220), 90);
			e.Graphics.FillRectangle(lgb, ClientRectangle);

			// The top separator is drawn only when the row is not marked as first.
			if(isFirst == false) {
				using Pen p = new Pen(Color.FromArgb(170, 170, 170));
				e.Graphics.DrawLine(p, new Point(0, 0), new Point(Width - 1, 0));
			}
		}

		private void setLocation(Point pPoint) {
			if(this.InvokeRequired) {
				this.Invoke(new setLocationDelegate(setLocation), new object[] { pPoint });
				return;
			}
			this.Location = pPoint;
		}
		delegate void setLocationDelegate(Point pPoint);

		/// <summary>
		/// The offset divided by the row height gives the row index passed to the list. For
		/// example, y 333 with height 111 gives index 3.
		/// </summary>
		public void Remove() {
			((YoutubeSearchListview)(((YoutubeSearchListviewItemContainer)Parent).Parent)).Remove(defaultY / Height);
		}

		/// <summary>
		/// RemoveFirst and AddFirst only flip the separator flag and repaint.
		/// </summary>
		public void RemoveFirst() {
			this.isFirst = false;
			this.Invalidate();
		}

		public void AddFirst() {
			this.isFirst = true;
			this.Invalidate();
		}
	}
}
