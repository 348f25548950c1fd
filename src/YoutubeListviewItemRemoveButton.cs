/*
 * Image button that shows Remove.png normally and Remove_Pressed.png while the mouse button is
 * held. Mouse down and mouse up toggle a flag and force a repaint. Each paint loads the chosen
 * file from the Images folder under the startup path, stretches it over the client area and
 * disposes it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Fenvivan
{
    class YoutubeListviewItemRemoveButton : Control
    {
        public YoutubeListviewItemRemoveButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }
        protected override Size DefaultSize
        {
            get { return new Size(28, 28); }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mouseDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseDown = false;
            Invalidate();
        }

        /// <summary>
        /// Set on press and cleared on release, wherever the pointer is at the time.
        /// </summary>
        bool mouseDown = false;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mouseDown)
            {
                // If the image file is missing, the control is left blank rather than throwing.
                if (File.Exists(Application.StartupPath + @"\Images\Remove_Pressed.png"))
                {
                    Image normal = Image.FromFile(Application.StartupPath + @"\Images\Remove_Pressed.png");
                    e.Graphics.DrawImage(normal, this.ClientRectangle);
                    normal.Dispose();
                }
            }
            else
            {
                if (File.Exists(Application.StartupPath + @"\Images\Remove.png"))
                {
                    Image normal = Image.FromFile(Application.StartupPath + @"\Images\Remove.png");
                    e.Graphics.DrawImage(normal, this.ClientRectangle);
                    normal.Dispose();
                }
            }
        }
    }
}
