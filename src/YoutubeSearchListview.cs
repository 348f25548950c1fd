/*
 * Scrollable list of stacked row controls built from two parts: an inner container that hosts the
 * rows and paints a placeholder message when empty, and an outer control that sets the container
 * beside a vertical scrollbar. Rows are positioned by hand: each new row receives the running
 * nextItemY through Prepare, and ScrollItems sets each row's Top to its DefaultY minus the scroll
 * value. Add, AddShowMore, RemoveAt and the scrollbar setters re-invoke themselves on the UI
 * thread. After every change, checkScrollbar adds up the row heights to enable or disable
 * scrolling and to clamp the offset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Fenvivan
{
    /// <summary>
    /// Hosts the row controls, stretches each one to the container's width on resize and on paint,
    /// and repaints whenever a row is added or removed.
    /// </summary>
    public class YoutubeSearchListviewItemContainer : ContainerControl
    {
        public YoutubeSearchListviewItemContainer()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackMessage = "Waiting ...";
        }
        public string BackMessage
        {
            get;
            set;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With no rows, BackMessage is drawn centred. With one or two rows, a grey line is
            // drawn at the fixed y of 111 or 222. With three or more rows, no line is drawn here.
            if (this.Controls.Count == 0)
            {
                using StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                using Font drawFont = new Font("Arial", 14, FontStyle.Bold);
                using SolidBrush brush = new SolidBrush(Color.FromArgb(170, 170, 170));
                e.Graphics.DrawString(BackMessage, drawFont, brush, this.ClientRectangle, format);
            }
            else if (this.Controls.Count == 1)
            {
                using Pen p = new Pen(Color.FromArgb(170, 170, 170));
                e.Graphics.DrawLine(p, new Point(0, 111), new Point(this.Width - 1, 111));
            }
            else if (this.Controls.Count == 2)
            {
                using Pen p = new Pen(Color.FromArgb(170, 170, 170));
                e.Graphics.DrawLine(p, new Point(0, 222), new Point(this.Width - 1, 222));
            }
            foreach (Control control in this.Controls)
            {
                // Widths are synced in paint as well as in OnResize, so rows added since the last
                // resize get the container's width on the next repaint.
                control.Size = new Size(this.Width, control.Height);
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            foreach (Control control in this.Controls)
            {
                control.Size = new Size(this.Width, control.Height);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            Invalidate();
        }
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            Invalidate();
        }
    }
    public class YoutubeSearchListview : Control
    {
        VScrollBar vScroll = new VScrollBar();
        YoutubeSearchListviewItemContainer itemContainer = new YoutubeSearchListviewItemContainer();
        public YoutubeSearchListview()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Scrolling starts disabled; checkScrollbar enables it once the rows overflow the
            // container.
            vScroll.Enabled = false;
            Controls.Add(vScroll);

            itemContainer.Location = new Point(1, 1);
            // Setting Parent adds the container after the scrollbar. The (1,1) offset leaves room
            // for the top border line drawn in OnPaint.
            itemContainer.Parent = this;

            vScroll.Scroll += new ScrollEventHandler(vScroll_Scroll);
            // SmallChange 37 and LargeChange 111 are steps in pixels, because the scroll value is
            // subtracted directly from each row's DefaultY.
            vScroll.SmallChange = 37;
            vScroll.LargeChange = 111;
            vScroll.Maximum = 112;
        }
        protected override Size DefaultSize
        {
            get { return new Size(500, 300); }
        }
        public string BackMessage
        {
            get
            { return itemContainer.BackMessage; }
            set 
            {
                itemContainer.BackMessage = value;
                itemContainer.Invalidate();
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The container fills the client area minus the scrollbar width, and is one pixel
            // shorter to match its 1-pixel top offset.
            itemContainer.Size = new Size(this.ClientRectangle.Width - vScroll.Width, this.ClientRectangle.Height - 1);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Pen p = new Pen(Color.FromArgb(170, 170, 170)))
                e.Graphics.DrawLine(p, new Point(0, 0), new Point(Width - 1, 0));
            // Layout is reapplied on every paint. The scrollbar sits against the right edge below
            // the top line, and checkScrollbar re-checks overflow, which also re-runs ScrollItems.
            vScroll.Size = new Size(vScroll.Width, ClientRectangle.Height - 1);
            vScroll.Location = new Point(ClientRectangle.Width - vScroll.Width - 1, 1);
            itemContainer.Size = new Size(this.ClientRectangle.Width - vScroll.Width, this.ClientRectangle.Height - 1);
            checkScrollbar();
        }

        delegate void vScrollMaximumDelegate(int val);
        /// <summary>
        /// Each of the four scrollbar setters re-invokes itself on the scrollbar's thread when
        /// called from another thread, so row adds from worker threads can update the scrollbar.
        /// </summary>
        private void vScrollMaximum(int val)
        {
            if (vScroll.InvokeRequired)
            {
                vScroll.Invoke(new vScrollMaximumDelegate(vScrollMaximum), new object[] { val });
            }
            else
            {
                vScroll.Maximum = val;
            }
        }
        delegate void vScrollEnabledDelegate(bool state);
        private void vScrollEnabled(bool state)
        {
            if (vScroll.InvokeRequired)
            {
                vScroll.Invoke(new vScrollEnabledDelegate(vScrollEnabled), new object[] { state });
            }
            else
            {
                vScroll.Enabled = state;
            }
        }
        delegate void vScrollMinimumDelegate(int val);
        private void vScrollMinimum(int val)
        {
            if (vScroll.InvokeRequired)
            {
                vScroll.Invoke(new vScrollMinimumDelegate(vScrollMinimum), new object[] { val });
            }
            else
            {
                vScroll.Minimum = val;
            }
        }
        delegate void vScrollValueDelegate(int val);
        private void vScrollValue(int val)
        {
            if (vScroll.InvokeRequired)
            {
                vScroll.Invoke(new vScrollValueDelegate(vScrollValue), new object[] { val });
            }
            else
            {
                vScroll.Value = val;
            }
        }

        /// <summary>
        /// Not attached to any event in this class; a caller has to hook it to MouseWheel. Delta is
        /// used directly as pixels: at Value 50, a Delta of 120 would go below 0, so the value is
        /// clamped to 0. Upward, the value is clamped to Maximum - LargeChange + 1, the largest
        /// value the scrollbar thumb can reach.
        /// </summary>
        public void control_MouseWheel(object sender, MouseEventArgs e)
        {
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

        /// <summary>
        /// removed is the height of a row just taken out; the offset is pulled back by that much.
        /// Example: after a 111-pixel row is removed, rows total 444 pixels in a 300-pixel
        /// container. Maximum becomes 444 - 300 - 1 + 111 = 254, and a value of 200 becomes min(200
        /// - 111, 144) = 89.
        /// </summary>
        private void checkScrollbar(int removed = 0)
        {
            int height = 0;
            foreach (Control control in itemContainer.Controls)
            {
                height += control.Height;
            }
            if (height > itemContainer.Height)
            {
                vScrollMinimum(0);
                vScrollMaximum(height - itemContainer.Height - 1 + vScroll.LargeChange);
                vScrollEnabled(true);
                // Never lets the value go below zero after a removal, nor past the overflow.
                vScrollValue(Math.Min(((vScroll.Value - removed) <= 0) ? 0 : vScroll.Value - removed, height - itemContainer.Height));
                ScrollItems(vScroll.Value);
            }
            else
            {
                // With no overflow, scrolling is switched off and the rows go back to their
                // unscrolled DefaultY positions.
                vScrollEnabled(false);
                vScrollValue(0);
                ScrollItems(0);
            }
        }

        /// <summary>
        /// Only the two known row types are moved; any other control in the container stays where
        /// it is.
        /// </summary>
        private void ScrollItems(int value)
        {
            foreach (Control item in itemContainer.Controls)
            {
                if (item.GetType() == typeof(YoutubeSearchListviewItem))
                {
                    ((YoutubeSearchListviewItem)item).Top = ((YoutubeSearchListviewItem)item).DefaultY - value;
                }
                else if (item.GetType() == typeof(YoutubeSearchMoreListviewItem))
                {
                    ((YoutubeSearchMoreListviewItem)item).Top = ((YoutubeSearchMoreListviewItem)item).DefaultY - value;
                }
            }
        }

        /// <summary>
        /// Y at which the next appended row starts. It grows by each row's height on Add and
        /// AddShowMore and shrinks by the removed height in Remove, so rows stack without gaps.
        /// </summary>
        private int nextItemY = 0;

        private void vScroll_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollItems(e.NewValue);
        }

        delegate void AddDelegate(YoutubeVideo pYoutubeVideo, frmMain pOwner);
        public void Add(YoutubeVideo pYoutubeVideo, frmMain pOwner)
        {
            if (InvokeRequired)
            {
                AddDelegate d = new AddDelegate(Add);
                Invoke(d, new object[] { pYoutubeVideo, pOwner });
            }
            else
            {
                YoutubeSearchListviewItem item = new YoutubeSearchListviewItem(pYoutubeVideo, pOwner);
                // AddFirst is called only on the first row in the container; Remove repeats this
                // for whichever row becomes first.
                if (itemContainer.Controls.Count == 0) item.AddFirst();
                // Parent is set before Prepare, and nextItemY advances by the row's Height as it
                // is after Prepare.
                item.Parent = itemContainer;
                item.Prepare(nextItemY);
                nextItemY += item.Height;

                checkScrollbar();
            }
        }

        public void AddShowMore()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(AddShowMore));
            }
            else
            {
                // A show-more row is never added to an empty list.
                if (itemContainer.Controls.Count == 0) return;
                YoutubeSearchMoreListviewItem item = new YoutubeSearchMoreListviewItem();
                // The row's ShowMore event is passed on as this control's ShowMore, with this
                // control as the sender.
                item.ShowMore += new EventHandler(showMoreButton_Click);
                item.Parent = itemContainer;
                item.Prepare(nextItemY);
                nextItemY += item.Height;

                checkScrollbar();
            }
        }

        public event EventHandler ShowMore;

        private void showMoreButton_Click(object sender, EventArgs e)
        {
            if (ShowMore != null) ShowMore(this, new EventArgs());
        }

        delegate void RemoveAtDelegate(int i);
        private void RemoveAt(int i)
        {
            if (itemContainer.InvokeRequired)
            {
                RemoveAtDelegate d = new RemoveAtDelegate(RemoveAt);
                itemContainer.Invoke(d, new object[] { i });
            }
            else
            {
                itemContainer.Controls.RemoveAt(i);
            }
        }
        public void Remove(int index)
        {
            // Negative indexes are ignored; an index at or past Count throws from the Controls
            // indexer.
            if (index > -1 && itemContainer.Controls[index] != null)
            {
                // The height is read before removal, so later rows can be shifted up by it and the
                // scroll offset reduced by it.
                int h = itemContainer.Controls[index].Height;
                RemoveAt(index);
                if (itemContainer.Controls.Count != 0)
                {
                    if (itemContainer.Controls[0].GetType() == typeof(YoutubeSearchListviewItem))
                    {
                        ((YoutubeSearchListviewItem)itemContainer.Controls[0]).AddFirst();
                    }
                    else if (itemContainer.Controls[0].GetType() == typeof(YoutubeSearchMoreListviewItem))
                    {
                        ((YoutubeSearchMoreListviewItem)itemContainer.Controls[0]).AddFirst();
                    }
                }
                // Rows after the removed one move up by its height; a DefaultY of 222 becomes 111
                // after a 111-pixel removal. checkScrollbar then applies the new positions through
                // ScrollItems.
                for (int i = index; i < itemContainer.Controls.Count; i++)
                {
                    if (itemContainer.Controls[i].GetType() == typeof(YoutubeSearchListviewItem))
                    {
                        ((YoutubeSearchListviewItem)itemContainer.Controls[i]).DefaultY -= h;
                    }
                    else if (itemContainer.Controls[i].GetType() == typeof(YoutubeSearchMoreListviewItem))
                    {
                        ((YoutubeSearchMoreListviewItem)itemContainer.Controls[i]).DefaultY -= h;
                    }
                }

                nextItemY -= h;
                checkScrollbar(h);
            }
        }

        public void Clear()
        {
            // Loops over RealItems, a separate list copy, so changes to the container's Controls
            // during the loop do not disturb the iteration.
            foreach (Control c in RealItems)
            {
                if (c.GetType() == typeof(YoutubeSearchListviewItem))
                {
                    ((YoutubeSearchListviewItem)c).Remove();
                }
                else if (c.GetType() == typeof(YoutubeSearchMoreListviewItem))
                {
                    ((YoutubeSearchMoreListviewItem)c).Remove();
                }
            }
        }

        /// <summary>
        /// Builds a new list of every control in the container on each call, search rows and
        /// show-more rows alike; Items keeps only the search rows.
        /// </summary>
        public List<Control> RealItems
        {
            get
            {
                List<Control> list = new List<Control>();
                foreach (Control c in itemContainer.Controls)
                {
                    list.Add(c);
                }
                return list;
            }
        }
        public List<YoutubeSearchListviewItem> Items
        {
            get
            {
                List<YoutubeSearchListviewItem> list = new List<YoutubeSearchListviewItem>();
                foreach (Control c in itemContainer.Controls)
                {
                    if (c.GetType() == typeof(YoutubeSearchListviewItem))
                    {
                        list.Add((YoutubeSearchListviewItem)c);
                    }
                }
                return list;
            }
        }
    }
}
