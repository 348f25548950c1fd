/*
 * A small spin box that keeps an integer between Minimum and Maximum. Two child arrow buttons step
 * the value by one and ask for a repaint. OnPaint draws the value centred in the strip left of the
 * buttons, inside a rounded grey border. Each time the control is created or resized, the buttons
 * are pinned to its right edge, one above the other. The nested button class draws its own
 * gradient, border and arrow. It tracks hover and press state through mouse events.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Fenvivan {
    public class YoutubeNumericUpDown : Control {
        /// <summary>
        /// Both accessors clamp against the current bounds, so the getter stays in range even when
        /// Minimum or Maximum change after a set. For example, with bounds 1..5 and Value 5,
        /// setting Maximum to 3 makes the getter return 3 while pValue still holds 5. Raising
        /// Maximum back to 5 makes it return 5 again.
        /// </summary>
        public int Value {
            get {
                if(pValue > Maximum) {
                    return Maximum;
                }
                else if(pValue < Minimum) {
                    return Minimum;
                }
                else {
                    return pValue;
                }
            }
            set {
                if(value > Maximum) {
                    pValue = Maximum;
                }
                else if(value < Minimum) {
                    pValue = Minimum;
                }
                else {
                    pValue = value;
                }
            }
        }

        /// <summary>
        /// Define the buttons
        /// </summary>
        YoutubeNumericUpDownButton upButton = new YoutubeNumericUpDownButton { Mode = YoutubeNumericUpDownButtonMode.Up };
        /// <summary>
        /// Both buttons are child controls added in the constructor, and their Mode only selects
        /// which arrow and separator edge they paint.
        /// </summary>
        YoutubeNumericUpDownButton downButton = new YoutubeNumericUpDownButton { Mode = YoutubeNumericUpDownButtonMode.Down };

        public int Maximum { get; set; }
        public int Minimum { get; set; }
        Font drawFont = new Font("Arial", 9, FontStyle.Regular);

        /// <summary>
        /// Initialization of the class.
        /// </summary>
        public YoutubeNumericUpDown() {
            // The control paints everything itself and double-buffers it, and ResizeRedraw
            // repaints it whenever its size changes.
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // The bounds are set before Value so that the setter clamps against 1..5. With both
            // bounds still at their default of 0, the 2 would be stored as 0.
            this.Minimum = 1;
            this.Maximum = 5;
            this.Value = 2;
            
            // Click, not MouseDown, drives the step, so a press that is released outside the
            // button does not change the value.
            this.upButton.Click += new EventHandler(this.upButton_Click);
            this.downButton.Click += new EventHandler(this.downButton_Click);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.downButton);

            // This places the buttons for the initial size, and OnResize repeats it for every
            // later size change.
            this.positionButtons();
        }

        /// <summary>
        /// OnResize override
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            this.positionButtons();
        }

        /// <summary>
        /// Try to decrease the current chose value
        /// </summary>
        private void downButton_Click(object sender, EventArgs e) {
            // This reads the clamped getter and then writes through the clamping setter. At the
            // minimum of 1, it writes 0, which is stored as 1, so the value stays put.
            Value -= 1;
            // Value does not repaint on its own, so the new number only appears after this
            // invalidate.
            Invalidate();
        }

        /// <summary>
        /// Try to increase the current chose value
        /// </summary>
        private void upButton_Click(object sender, EventArgs e) {
            Value += 1;
            Invalidate();
        }

        /// <summary>
        /// Position the buttons correctly.
        /// </summary>
        private void positionButtons() {
            // Each button sits 1 px in from the right edge. The up button starts at y 1 and the
            // down button at y 12, just below the up button's default height of 11. For the
            // default 70x24 size, both land at x 49, filling y 1..22.
            this.upButton.Location = new Point(this.Width - this.upButton.Width - 1, 1);
            this.downButton.Location = new Point(this.Width - this.downButton.Width - 1, 12);
        }

        protected override Size DefaultSize {
            get {
                return new Size(70, 24);
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // The background is filled white first, and the rounded border is then stroked over
            // it.
            e.Graphics.FillRectangle(Brushes.White, this.ClientRectangle);
            using GraphicsPath gp = roundedPath(new Rectangle(Point.Empty, this.ClientSize));

            using Pen p = new Pen(Color.FromArgb(170, 170, 170), 1);
            e.Graphics.DrawPath(p, gp);

            
            // Clipping to the rounded path keeps the text inside the border. The text box starts
            // at (1,1) and leaves out the button column. At the default size it is 70 - 20 - 2 =
            // 48 wide and 22 tall.
            e.Graphics.SetClip(gp);
            RectangleF b = new RectangleF(new PointF(1f, 1f), new SizeF(Width - upButton.Width - 2, Height - 2));
            using StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using SolidBrush brush = new SolidBrush(Color.FromArgb(50, 50, 50));
            e.Graphics.DrawString(Value.ToString(), drawFont, brush, b, sf);
        }

        /// <summary>
        /// Traces the outline clockwise from the top-left, joining four 3x3 corner arcs with
        /// straight edges. The right and bottom edges are placed at Width - 1 and Height - 1 so
        /// that a 1 px pen stays inside the client area. The caller owns the returned path and must
        /// dispose it.
        /// </summary>
        private GraphicsPath roundedPath(Rectangle rect) {
            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(new Rectangle(new Point(rect.X, rect.Y), new Size(3, 3)), 180, 90);
            gp.AddLine(new Point(rect.X + 3, rect.Y), new Point(rect.Width - 4, rect.Y));
            gp.AddArc(new Rectangle(new Point(rect.Width - 4, rect.Y), new Size(3, 3)), 270, 90);
            gp.AddLine(new Point(rect.Width - 1, rect.Y + 3), new Point(rect.Width - 1, rect.Height - 4));
            gp.AddArc(new Rectangle(new Point(rect.Width - 4, rect.Height - 4), new Size(3, 3)), 0, 90);
            gp.AddLine(new Point(rect.Width - 4, rect.Height - 1), new Point(rect.X + 3, rect.Height - 1));
            gp.AddArc(new Rectangle(new Point(rect.X, rect.Height - 4), new Size(3, 3)), 90, 90);
            gp.AddLine(new Point(rect.X, rect.Height - 4), new Point(rect.X, rect.Y + 3));
            gp.CloseFigure();
            return gp;
        }
        /// <summary>
        /// Paints one 20x11 arrow button. Mouse events set the press and hover flags and
        /// invalidate, and OnPaint picks the gradient and border colours from those flags.
        /// </summary>
        public class YoutubeNumericUpDownButton : Control {
            public YoutubeNumericUpDownButtonMode Mode { get; set; }
            private bool _mouseDown = false;
            private bool _hasHover = false;
            protected override Size DefaultSize {
                get {
                    return new Size(20, 11);
                }
            }

            public YoutubeNumericUpDownButton() {
                SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
                // With StandardDoubleClick off, two quick clicks are not read as a double-click,
                // so each click raises Click and steps the value.
                SetStyle(ControlStyles.StandardDoubleClick, false);

                this.Mode = YoutubeNumericUpDownButtonMode.Up;
                this.Cursor = Cursors.Hand;
            }

            protected override void OnMouseDown(MouseEventArgs e) {
                base.OnMouseDown(e);
                _mouseDown = true;
                this.Invalidate();
            }

            protected override void OnMouseUp(MouseEventArgs e) {
                base.OnMouseUp(e);
                _mouseDown = false;
                this.Invalidate();
            }

            protected override void OnMouseEnter(EventArgs e) {
                base.OnMouseEnter(e);
                _hasHover = true;
                this.Invalidate();
            }

            protected override void OnMouseLeave(EventArgs e) {
                base.OnMouseLeave(e);
                _hasHover = false;
                this.Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e) {
                base.OnPaint(e);
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                
                LinearGradientBrush lgb = new LinearGradientBrush(ClientRectangle, Color.FromArgb(250, 250, 250), Color.FromArgb(220, 220, 220), 90);
                // When pressed, the vertical gradient is swapped for a flatter one, and the first
                // brush is disposed before it is replaced.
                if(_mouseDown == true) {
                    lgb.Dispose();
                    lgb = new LinearGradientBrush(ClientRectangle, Color.FromArgb(240, 240, 240), Color.FromArgb(230, 230, 230), 90);
                }
                e.Graphics.FillRectangle(lgb, ClientRectangle);
                lgb.Dispose();

                Pen p = new Pen(Color.FromArgb(204, 204, 204), 1);

                if(_hasHover == true) {
                    p.Dispose();
                    p = new Pen(Color.FromArgb(204, 50, 44), 1);
                }

                // This test runs after the hover test, so the pressed grey border wins over the
                // red hover border when both flags are set.
                if(_mouseDown == true) {
                    p.Dispose();
                    p = new Pen(Color.FromArgb(170, 170, 170), 1);
                }

                // The left edge line divides the button from the number area.
                e.Graphics.DrawLine(p, Point.Empty, new Point(0, Height - 1));
                
                // The up button draws its bottom edge as the divider between the two buttons, plus
                // a filled triangle with its tip at (10,2) and its base on y 7. The down button
                // instead draws its top edge, with the tip at (10,8) and the base on y 3.
                if(Mode == YoutubeNumericUpDownButtonMode.Up) {
                    e.Graphics.DrawLine(p, new Point(0, Height - 1), new Point(Width - 1, Height - 1));

                    using GraphicsPath gp = new GraphicsPath();
                    gp.AddLine(new Point(7, 7), new Point(10, 2));
                    gp.AddLine(new Point(10, 2), new Point(13, 7));
                    gp.AddLine(new Point(13, 7), new Point(7, 7));

                    gp.CloseFigure();

                    using SolidBrush brush = new SolidBrush(Color.FromArgb(50, 50, 50));
                    e.Graphics.FillPath(brush, gp);
                }
                else {
                    e.Graphics.DrawLine(p, Point.Empty, new Point(Width - 1, 0));
                    using GraphicsPath gp = new GraphicsPath();
                    gp.AddLine(new Point(7, 3), new Point(10, 8));
                    gp.AddLine(new Point(10, 8), new Point(13, 3));
                    gp.AddLine(new Point(13, 3), new Point(7, 3));

                    gp.CloseFigure();

                    using SolidBrush brush = new SolidBrush(Color.FromArgb(50, 50, 50));
                    e.Graphics.FillPath(brush, gp);
                }
                p.Dispose();
            }
        }

        public enum YoutubeNumericUpDownButtonMode : int {
            Up = 1,
            Down = 2
        }

        /// <summary>
        /// Backing store for Value. It starts at 0 and is written only by the clamping setter.
        /// </summary>
        private int pValue;
    }
}
