/*
 * Shows video items stacked vertically inside an inner container with its own vertical scrollbar,
 * and runs their downloads with a limit on how many run at once. Each item keeps an unscrolled
 * position, DefaultY, and scrolling moves every item to DefaultY minus the scrollbar value. Add,
 * Remove and painting all end in checkScrollbar, which recomputes the scroll range from the summed
 * item heights. StartDownloading starts the first eligible items up to the
 * MaximumSimultaneousDownloads setting; each completion goes through Item_DownloadCompleted, which
 * fills free slots via DownloadNext, and DownloadsCompleted is raised once nothing is left
 * running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Fenvivan
{
	public class YoutubeListview : System.Windows.Forms.Control
	{
		/// <summary>
		/// Delegate types used to re-invoke the methods below on the thread that owns the control.
		/// </summary>
		private delegate void AddDelegate(YoutubeVideo pYoutubeVideo); private delegate void RemoveAtDelegate(int i);
		private delegate void vScrollEnabledDelegate(bool state); private delegate void vScrollMaximumDelegate(int val);
		private delegate void vScrollMinimumDelegate(int val); private delegate void vScrollValueDelegate(int val);

		private VScrollBar vScroll = new VScrollBar();
		private YoutubeListviewItemContainer itemContainer = new YoutubeListviewItemContainer();
		/// <summary>
		/// Y position for the next added item: the sum of the heights of the items added so far,
		/// reduced by each removal.
		/// </summary>
		private int nextItemY = 0;
        public event DownloadsCompletedHandler DownloadsCompleted;
	    /// <summary>
	    /// Successful downloads in the current batch, reported through DownloadsCompleted.
	    /// </summary>
	    private int succeededDownloads;
        /// <summary>
        /// Downloads this control has started and not yet seen complete; DownloadNext uses it to
        /// work out how many slots are free.
        /// </summary>
        private int downloadingItemsCount;

		public YoutubeListview()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			vScroll.Enabled = false;
			this.Controls.Add(vScroll);

			itemContainer.Parent = this;

			vScroll.Scroll += new ScrollEventHandler(this.vScroll_Scroll);
			// These are only starting values; once the items overflow the view, checkScrollbar
			// replaces Maximum.
			vScroll.SmallChange = 37;
			vScroll.LargeChange = 111;
			vScroll.Maximum = 112;
		}

		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size(500, 300);
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			using (System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(170, 170, 170)))
				e.Graphics.DrawLine(p, new Point(0, Height - 1), new Point(Width - 1, Height - 1));

			// Layout is redone on every paint, and ResizeRedraw makes each resize repaint. This
			// keeps the scrollbar on the right edge and gives the container the remaining width.
			vScroll.Size = new Size(vScroll.Width, this.ClientRectangle.Height - 1);
			vScroll.Location = new System.Drawing.Point(this.ClientRectangle.Width - vScroll.Width - 1, 0);
			itemContainer.Size = new System.Drawing.Size(this.ClientRectangle.Width - vScroll.Width, this.ClientRectangle.Height - 1);
			checkScrollbar(0);
		}

		/// <summary>
		/// This helper and the three below each set one scrollbar property, re-invoking themselves
		/// on the UI thread when called from another thread.
		/// </summary>
		private void vScrollMaximum(int val)
		{
			if (vScroll.InvokeRequired)
			{
				vScroll.Invoke(new vScrollMaximumDelegate(vScrollMaximum), new object[] { val });
				return;
			}

			vScroll.Maximum = val;
		}

		private void vScrollEnabled(bool state)
		{
			if (vScroll.InvokeRequired)
			{
				vScroll.Invoke(new vScrollEnabledDelegate(vScrollEnabled), new object[] { state });
				return;
			}

			vScroll.Enabled = state;
		}

		private void vScrollMinimum(int val)
		{
			if (vScroll.InvokeRequired)
			{
				vScroll.Invoke(new vScrollMinimumDelegate(vScrollMinimum), new object[] { val });
				return;
			}

			vScroll.Minimum = val;
		}

		private void vScrollValue(int val)
		{
			if (vScroll.InvokeRequired)
			{
				vScroll.Invoke(new vScrollValueDelegate(vScrollValue), new object[] { val });
				return;
			}

			vScroll.Value = val;
		}

		public void control_MouseWheel(Object sender, MouseEventArgs e)
		{
			// A positive Delta lowers the value. The result is clamped to 0 (Minimum is only ever
			// set to 0) and to Maximum minus LargeChange plus 1, the highest value the scrollbar
			// reaches. For example, value 50 with Delta 120 goes to 0.
			if (vScroll.Enabled)
			{
				if (vScroll.Value - e.Delta < vScroll.Minimum)
				{
					vScrollValue(0);
					ScrollItems(vScroll.Value);

				}
				else if (vScroll.Value - e.Delta > vScroll.Maximum - vScroll.LargeChange + 1)
				{
					vScrollValue(vScroll.Maximum - vScroll.LargeChange + 1);
					ScrollItems(vScroll.Value);
				}
				else
				{
					vScrollValue(vScroll.Value - e.Delta);
					ScrollItems(vScroll.Value);
				}
			}
		}

		private void checkScrollbar(Int32 removed = 0)
		{
			int itemsHeight = 0;

			foreach (Control c in itemContainer.Controls)
				itemsHeight = itemsHeight + c.Height;

			if (itemsHeight > itemContainer.Height)
			{
				vScrollMinimum(0);
				// Maximum is chosen so that Maximum - LargeChange + 1 equals the overflow. Items
				// totalling 400 in a 300 high container give overflow 100, Maximum 210, and a top
				// value of 100.
				vScrollMaximum(itemsHeight - itemContainer.Height - 1 + vScroll.LargeChange);
				vScrollEnabled(true);
				// Pulls the view up by the removed item's height so it stays on the same content,
				// never below 0 nor past the overflow.
				vScrollValue(Math.Min((vScroll.Value - removed) <= 0 ? 0 : vScroll.Value - removed, itemsHeight - itemContainer.Height));
				ScrollItems(vScroll.Value);
			}
			else
			{
				// When everything fits, scrolling is switched off and the items return to their
				// unscrolled positions.
				vScrollEnabled(false);
				vScrollValue(0);
				ScrollItems(0);
			}
		}

		private void ScrollItems(Int32 value)
		{
			// Every child of the container is cast to YoutubeListviewItem; DefaultY is the item's
			// position at scroll value 0.
			foreach (Control c in itemContainer.Controls)
				((YoutubeListviewItem)c).Top = ((YoutubeListviewItem)c).DefaultY - value;
		}

		private void vScroll_Scroll(Object sender, ScrollEventArgs e)
		{
			ScrollItems(e.NewValue);
		}

        public void Add(YoutubeVideo pYoutubeVideo)
        {
            if (InvokeRequired)
            {
                var add = new AddDelegate(Add);
                Invoke(add, new[] { pYoutubeVideo });
                return;
            }

            // The first item added to an empty list gets AddFirst; Remove does the same for
            // whichever item becomes first.
            YoutubeListviewItem item = new YoutubeListviewItem(pYoutubeVideo);

            if (itemContainer.Controls.Count == 0)
                item.AddFirst();

            item.Parent = itemContainer;
            // Height is read after Prepare has placed the item, and the next item starts directly
            // below it.
            item.Prepare(nextItemY);

            nextItemY = nextItemY + item.Height;

            checkScrollbar(0);
        }

		private void RemoveAt(int i)
		{
			//Invoke required if called from any thread
			if (itemContainer.InvokeRequired)
			{
				RemoveAtDelegate rad = new RemoveAtDelegate(RemoveAt);
				itemContainer.Invoke(rad, new object[] { i });
				return;
			}

			itemContainer.Controls.RemoveAt(i);
		}

		public void Remove(int index)
		{
			if (index > -1 && itemContainer.Controls[index] != null)
			{
				// The height is read before removal because it is needed to shift the later items
				// and the scroll value.
				int itemHeight = itemContainer.Controls[index].Height;
				RemoveAt(index);

				// Gets first item
				if (itemContainer.Controls.Count != 0)
					((YoutubeListviewItem)itemContainer.Controls[0]).AddFirst();

				// Items after the removed one move up by its height; earlier items keep their
				// positions.
				for (int i = index; i < itemContainer.Controls.Count; i++)
					((YoutubeListviewItem)itemContainer.Controls[i]).DefaultY = ((YoutubeListviewItem)itemContainer.Controls[i]).DefaultY - itemHeight;

				nextItemY = nextItemY - itemHeight;

				// Passing the height pulls the scroll value back by the same amount, limited by
				// the new overflow. For example, value 250 with a removed height of 100 goes to
				// 150.
				checkScrollbar(itemHeight);
			}

		}

		public List<YoutubeListviewItem> Items
		{
			get
			{
				// A new list is built on each access, so changing it does not affect the control,
				// and the loops below rebuild it on every iteration.
				List<YoutubeListviewItem> items = new List<YoutubeListviewItem>();
				foreach (Control t in itemContainer.Controls)
					items.Add((YoutubeListviewItem)t);

				return items;
			}
		}

	    public void CancelDownload()
	    {
	        foreach (var item in Items.Where(i => i.Downloading))
	        {
	            // The handler is detached before Cancel, so a completion raised by a cancelled
	            // item cannot reach Item_DownloadCompleted and start further downloads.
	            // DownloadsCompleted then reports the successes counted so far.
	            item.DownloadCompleted -= Item_DownloadCompleted;
                item.Cancel("Download canceled");
	        }
            if (DownloadsCompleted != null)
                DownloadsCompleted(new DownloadsCompletedEventArgs(succeededDownloads));
	    }

        public void StartDownloading()
	    {
            succeededDownloads = 0;
	        downloadingItemsCount = 0;

            // An item is eligible when it is neither downloading nor downloaded and has qualities.
            // With none eligible, DownloadsCompleted is raised at once with 0.
            if (Items.Where(checkItem => checkItem.Downloading == false && checkItem.Downloaded == false && checkItem.HasQualities).Count() <= 0)
            {
                if (DownloadsCompleted != null)
                    DownloadsCompleted(new DownloadsCompletedEventArgs(succeededDownloads));
                return;
            }

            int maximumDownloads = Properties.Settings.Default.MaximumSimultaneousDownloads;
            int downloadsItemised = 0;

            for (int i = 0; i < Items.Count(); i++)
            {
                // Starts eligible items in list order until the setting is reached. A setting of 0
                // or less starts none and raises no event.
                if (downloadsItemised >= maximumDownloads)
                    break;
                var item = Items[i];
                if (item.Downloading == false && item.HasQualities && item.Downloaded == false)
                {
                    downloadingItemsCount++;
                    downloadsItemised++;
                    item.DownloadCompleted += Item_DownloadCompleted;
                    item.Download();
                }
            }
	    }

        private void Item_DownloadCompleted(DownloadCompletedEventArgs e)
        {
            // Completions arrive from several downloads at once; the lock keeps the counters and
            // the refill step consistent. The handler is detached, so an item started again is
            // counted once.
            lock (this)
            {
                e.Item.DownloadCompleted -= Item_DownloadCompleted;
                if (e.Succeeded)
                {
                    succeededDownloads++;
                }

                // The count is clamped at zero rather than going below it.
                if ((downloadingItemsCount - 1) <= 0)
                {
                    downloadingItemsCount = 0;
                }
                else
                {
                    downloadingItemsCount--;
                }

                // The finished item is passed in so DownloadNext skips it even if its flags still
                // mark it as eligible.
                DownloadNext(e.Item);
            }
        }

        private void DownloadNext(YoutubeListviewItem item)
        {
            bool itemStarted = false;

            if (Items.Where(checkItem => checkItem.Downloading == false && checkItem.Downloaded == false && checkItem.HasQualities).Count() > 0)
            {
                int maximumDownloads = Properties.Settings.Default.MaximumSimultaneousDownloads;
                // Free slots are the setting minus downloadingItemsCount. With a setting of 2 and
                // one download still counted, one more item starts, chosen in list order.
                int downloadingCount = maximumDownloads - downloadingItemsCount;
                int startedItems = 0;

                for (int i = 0; i < Items.Count(); i++)
                {
                    if (startedItems >= downloadingCount)
                        break;

                    YoutubeListviewItem nextItem = Items[i];
                    if (nextItem != item && nextItem.Downloading == false && nextItem.HasQualities && nextItem.Downloaded == false)
                    {
                        itemStarted = true;

                        startedItems++;
                        downloadingItemsCount++;

                        nextItem.DownloadCompleted += Item_DownloadCompleted;
                        nextItem.Download();
                    }
                }
            }

            if (!itemStarted)
            {
                // When nothing new started, completion is decided from the items' Downloading
                // flags rather than the counter, so the event waits for the last running item.
                if (Items.Where(checkItem => checkItem.Downloading).Count() == 0)
                {
                    if (DownloadsCompleted != null)
                        DownloadsCompleted(new DownloadsCompletedEventArgs(succeededDownloads));
                }
            }
        }
	}

    /// <summary>
    /// Carries the number of downloads that succeeded in the batch.
    /// </summary>
    public class DownloadsCompletedEventArgs : EventArgs
    {
        public int DownloadedItems { get; set; }

        public DownloadsCompletedEventArgs(int pDownloadedItems)
        {
            DownloadedItems = pDownloadedItems;
        }
    }
}
