/*
 * Owner-drawn list that paints fixed-height text rows inside a rounded outline and tracks one
 * hovered and one selected item. Row height is the font height plus 6 pixels, and the mouse
 * handlers turn a pointer's Y coordinate into a row index by dividing by that height. Add rejects
 * items already present, and OnPaint grows Height to fit every row but never shrinks it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Fenvivan
{
    public class YoutubeListbox : Control
    {
        public YoutubeListbox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }
        protected override Size DefaultSize
        {
            get { return new Size(112, drawFont.Height + 6); }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Row index is floor(Y / row height); with a row height of, say, 21, Y = 45 gives row
            // 2. The Count check ignores the empty area below the last row, and the previous hover
            // item stays set.
            if (itemList.Count > (Math.Floor((double)e.Location.Y / (drawFont.Height + 6))))
            {
                _hoverItem = itemList[(int)Math.Floor((double)e.Location.Y / (drawFont.Height + 6))];
            }
            Invalidate();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Uses the same row mapping as hover; a click below the last row leaves the selection
            // unchanged.
            if (itemList.Count > (Math.Floor((double)e.Location.Y / (drawFont.Height + 6))))
            {
                SelectedItem = itemList[(int)Math.Floor((double)e.Location.Y / (drawFont.Height + 6))];
            }
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hoverItem = null;
            Invalidate();
        }

        private int _itemCount = 1;
        public int ItemCount
        {
            get { return _itemCount; }
            set
            {
                _itemCount = value;
                // Height comes from the count, not from the items, so room can be reserved before
                // rows are added; OnPaint may still enlarge it.
                Height = _itemCount * (drawFont.Height + 6);
            }
        }

        private YoutubeListboxItem _selectedItem;
        public YoutubeListboxItem SelectedItem
        {
            get { return _selectedItem; }
            set 
            { 
                _selectedItem = value; 
                Invalidate();
            }
        }

        private YoutubeListboxItem _hoverItem { get; set; }

        private List<YoutubeListboxItem> itemList = new List<YoutubeListboxItem>();
        public void Add(YoutubeListboxItem cItem)
        {
            // Duplicates are found with Equals, which this item class does not override, so it
            // compares references; two items with the same Text are both accepted.
            if (itemList.Where(i => i.Equals(cItem)).Count() > 0) return;
            itemList.Add(cItem);
            Invalidate();
        }

        Font drawFont = new Font("Arial", 9, FontStyle.Regular);
        private int CalculateHeight()
        {
            return itemList.Count * (drawFont.Height + 6);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int h = CalculateHeight();
            // Height only ever grows to fit the rows, so a height set through ItemCount is kept if
            // it is larger.
            Height = (h < Height) ? Height : h;

            using GraphicsPath path = new GraphicsPath();
            // Rounded rectangle made of four 3-pixel corner arcs joined by straight edges; it is
            // used first as the clip for row fills and then drawn as the outline.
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
            e.Graphics.SetClip(path);

            using StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;

            for (int i = 0; i < itemList.Count; i++)
            {
                // Dark grey text brush by default; on the selected row it is disposed and replaced
                // by white so the text shows on the red gradient.
                SolidBrush brush = new SolidBrush(Color.FromArgb(50, 50, 50));
                int y = i * (drawFont.Height + 6);

                //Separator
                if (i != 0)
                {
                    using Pen p = new Pen(Color.FromArgb(170, 170, 170));
                    e.Graphics.DrawLine(p, new Point(0, y), new Point(Width - 1, y));
                }

                //Hover
                if (itemList[i].Equals(_hoverItem) && !itemList[i].Equals(SelectedItem))
                {
                    using SolidBrush hoverBrush = new SolidBrush(Color.FromArgb(200, 200, 200));
                    e.Graphics.FillRectangle(hoverBrush, new Rectangle(new Point(0, y), new Size(Width, drawFont.Height + 6)));
                }
                //Selected
                if (itemList[i].Equals(_selectedItem))
                {
                    using LinearGradientBrush gbrush = new LinearGradientBrush(new Rectangle(new Point(0, y), new Size(Width, drawFont.Height + 6)), Color.FromArgb(203, 50, 44), Color.FromArgb(149, 37, 32), 90);
                    e.Graphics.FillRectangle(gbrush, new Rectangle(new Point(0, y), new Size(Width, drawFont.Height + 6)));
                    brush.Dispose();
                    brush = new SolidBrush(Color.White);
                }

                // Text starts 3 pixels in and 3 pixels down, inside a box one font height tall,
                // and is centred vertically in it.
                e.Graphics.DrawString(itemList[i].Text, drawFont, brush, new RectangleF(new PointF(3, y + 3), new SizeF(Width - 3, drawFont.Height)), stringFormat);
                brush.Dispose();
            }

            // The clip is cleared before the outline is drawn, so the 1-pixel border on the path
            // edge is not cut off.
            e.Graphics.ResetClip();

            using Pen outlinePen = new Pen(Color.FromArgb(170, 170, 170), 1);
            e.Graphics.DrawPath(outlinePen, path);
        }

    }

    /// <summary>
    /// Pairs display Text with an arbitrary payload; the list shows only Text.
    /// </summary>
    public class YoutubeListboxItem
    {
        public string Text;
        public Object Item;

        public YoutubeListboxItem(string pText, Object pItem)
        {
            Text = pText;
            Item = pItem;
        }
    }
}
