/*
 * A text input whose height is fixed by its font, drawn as a rounded box with a grey border that
 * turns red on hover or focus. A borderless TextBox child does the editing. It sits 10 px in from
 * the sides and 7 px down, and Text, Font and KeyDown pass through to it. Clicks and focus on the
 * wrapper go to the inner box. While the inner box has focus, mouse-leave events keep the red
 * border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Fenvivan {
    class YoutubeTextbox : Control  {
        TextBox _textbox = new TextBox() { BorderStyle = BorderStyle.None, ForeColor = Color.FromArgb(50, 50, 50) };

        public YoutubeTextbox() {
            this.SetStyle(ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);

            this.Cursor = Cursors.IBeam;
            // With a transparent back colour, the corners outside the rounded path show the
            // parent's background.
            this.BackColor = Color.Transparent;

            _textbox.BackColor = Color.FromArgb(250, 250, 250);
            _textbox.Font = this.Font;

            _textbox.MouseEnter += new EventHandler(_textbox_MouseEnter);
            _textbox.MouseLeave += new EventHandler(_textbox_MouseLeave);
            _textbox.GotFocus += new EventHandler(_textbox_GotFocus);
            _textbox.LostFocus += new EventHandler(_textbox_LostFocus);
            _textbox.KeyDown += new KeyEventHandler(_textbox_KeyDown);
            
            // The height is always the font height plus 14, which gives 7 px of padding above and
            // below the inner box. For example, a font height of 15 gives a height of 29. The
            // inner box is 20 px narrower than the wrapper, so the default width of 150 gives an
            // inner width of 130.
            this.Height = Font.Height + 14;
            _textbox.Size = new Size(this.Width - 20, this.Font.Height);
            _textbox.Location = new System.Drawing.Point(10, 7);
            this.Controls.Add(_textbox);
        }

        void _textbox_KeyDown(object sender, KeyEventArgs e) {
            // Keys typed in the inner box are raised again as this control's KeyDown, so handlers
            // attached to the wrapper see them.
            this.OnKeyDown(e);
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // Height is forced back here, so any Height set from outside is overridden on the next
            // resize, which keeps it tied to the font.
            this.Height = Font.Height + 14;
            _textbox.Size = new Size(this.Width - 20, this.Font.Height);
            _textbox.Location = new System.Drawing.Point(10, 7);
        }

        public override string Text {
            // The text lives only in the inner TextBox, and this control stores no text of its
            // own.
            get { return _textbox.Text; }
            set { _textbox.Text = value; }
        }

        public override Font Font {
            get {
                return base.Font;
            }
            set {
                base.Font = value;
                // The inner box takes the font from the getter, which returns base.Font, and the
                // layout is then redone for the new font height.
                _textbox.Font = Font;
                this.Height = Font.Height + 14;
                _textbox.Size = new Size(this.Width - 20, this.Font.Height);
                _textbox.Location = new System.Drawing.Point(10, 7);
            }
        }

        bool textboxFocus = false;

        /// <summary>
        /// Focus turns the highlight on and sets textboxFocus, and the two leave handlers check
        /// that flag before clearing the highlight.
        /// </summary>
        void _textbox_GotFocus(object sender, EventArgs e) {
            textboxFocus = true;
            _hasHover = true;
            this.Invalidate();
        }

        void _textbox_LostFocus(object sender, EventArgs e) {
            textboxFocus = false;
            _hasHover = false;
            this.Invalidate();
        }

        void _textbox_MouseLeave(object sender, EventArgs e) {
            // The highlight stays while the inner box has focus, so only LostFocus can clear it
            // then.
            if(!textboxFocus) {
                _hasHover = false;
                Invalidate();
            }
        }
        void _textbox_MouseEnter(object sender, EventArgs e) {
            _hasHover = true;
            Invalidate();
        }
        
        bool _hasHover = false;

        protected override System.Drawing.Size DefaultSize {
            get {
                return new System.Drawing.Size(150, 32);
            }
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            // Clicking the padding around the inner box moves the caret into the box.
            _textbox.Focus();
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            // Focus given to the wrapper, for example by the form's ActiveControl, is passed on to
            // the inner box.
            _textbox.Focus();
        }

        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            _hasHover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            if(!textboxFocus) {
                _hasHover = false;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            using GraphicsPath gp = new GraphicsPath();

            // Builds the same rounded outline each paint: 3x3 corner arcs, with the right and
            // bottom edges at Width - 1 and Height - 1.
            gp.AddArc(new Rectangle(new Point(0, 0), new Size(3, 3)), 180, 90);
            gp.AddLine(new Point(3, 0), new Point(this.Width - 4, 0));
            gp.AddArc(new Rectangle(new Point(this.Width - 4, 0), new Size(3, 3)), 270, 90);
            gp.AddLine(new Point(this.Width - 1, 3), new Point(this.Width - 1, this.Height - 4));
            gp.AddArc(new Rectangle(new Point(this.Width - 4, this.Height - 4), new Size(3, 3)), 0, 90);
            gp.AddLine(new Point(this.Width - 4, this.Height - 1), new Point(3, this.Height - 1));
            gp.AddArc(new Rectangle(new Point(0, this.Height - 4), new Size(3, 3)), 90, 90);
            gp.AddLine(new Point(0, this.Height - 4), new Point(0, 3));
            gp.CloseFigure();

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The fill is clipped to the rounded path, so only the inside is cleared to
            // near-white. The clip is then reset so the border stroke is not cut off.
            e.Graphics.SetClip(gp);

            e.Graphics.Clear(Color.FromArgb(250, 250, 250));

            e.Graphics.ResetClip();

            Pen p = new Pen(Color.FromArgb(170, 170, 170), 1);

            // The border is grey at rest and red while the control is hovered or the inner box has
            // focus.
            if(_hasHover == true) {
                p.Dispose();
                p = new Pen(Color.FromArgb(204, 50, 44), 1);
            }

            e.Graphics.DrawPath(p, gp);
            p.Dispose();
        }
    }
}
