/*
 * Image button drawn from PNG files in an Images folder under the startup path. It picks Stop,
 * Restart or Start artwork from Mode, and uses a pressed variant while the mouse button is held.
 * Mouse down and mouse up set a flag and repaint, and changing Mode also repaints. Each paint
 * loads the chosen file, stretches it over the client area and disposes it; a missing file leaves
 * only the transparent background.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Fenvivan
{
    class YoutubeListviewItemDownloadButton : Control
    {
        public YoutubeListviewItemDownloadButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }
        protected override Size DefaultSize
        {
            get { return new Size(28, 28); }
        }

        /// <summary>
        /// Starts as Waiting. Waiting, and any mode other than Downloading and Restarting, draws
        /// the Start artwork.
        /// </summary>
        DownloadMode pMode = DownloadMode.Waiting;
        public DownloadMode Mode
        {
            get { return pMode; }
            set
            {
                pMode = value;
                Invalidate();
            }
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
        /// Set on press and cleared on release; it stays true even if the pointer leaves the button
        /// while held.
        /// </summary>
        bool mouseDown = false;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Pressed artwork while held, normal artwork otherwise. In each case Downloading maps
            // to Stop, Restarting to Restart and every other mode to Start.
            if (mouseDown)
            {
                if (Mode == DownloadMode.Downloading)
                {
                    if (File.Exists(Application.StartupPath + @"\Images\Stop_Pressed.png"))
                    {
                        // The image is loaded on every paint and disposed right after drawing, so
                        // the file is not kept open between paints. The File.Exists check avoids
                        // an exception when the image is absent.
                        Image normal = Image.FromFile(Application.StartupPath + @"\Images\Stop_Pressed.png");
                        // DrawImage scales the picture to ClientRectangle, so it stretches to the
                        // control's size (28x28 by default).
                        e.Graphics.DrawImage(normal, this.ClientRectangle);
                        normal.Dispose();
                    }
                }
                else if (Mode == DownloadMode.Restarting)
                {
                    if (File.Exists(Application.StartupPath + @"\Images\Restart_Pressed.png"))
                    {
                        Image normal = Image.FromFile(Application.StartupPath + @"\Images\Restart_Pressed.png");
                        e.Graphics.DrawImage(normal, this.ClientRectangle);
                        normal.Dispose();
                    }
                }
                else
                {
                    if (File.Exists(Application.StartupPath + @"\Images\Start_Pressed.png"))
                    {
                        Image normal = Image.FromFile(Application.StartupPath + @"\Images\Start_Pressed.png");
                        e.Graphics.DrawImage(normal, this.ClientRectangle);
                        normal.Dispose();
                    }
                }
            }
            else
            {
                if (Mode == DownloadMode.Downloading)
                {
                    if (File.Exists(Application.StartupPath + @"\Images\Stop.png"))
                    {
                        Image normal = Image.FromFile(Application.StartupPath + @"\Images\Stop.png");
                        e.Graphics.DrawImage(normal, this.ClientRectangle);
                        normal.Dispose();
                    }
                }
                else if (Mode == DownloadMode.Restarting)
                {
                    if (File.Exists(Application.StartupPath + @"\Images\Restart.png"))
                    {
                        Image normal = Image.FromFile(Application.StartupPath + @"\Images\Restart.png");
                        e.Graphics.DrawImage(normal, this.ClientRectangle);
                        normal.Dispose();
                    }
                }
                else
                {
                    if (File.Exists(Application.StartupPath + @"\Images\Start.png"))
                    {
                        Image normal = Image.FromFile(Application.StartupPath + @"\Images\Start.png");
                        e.Graphics.DrawImage(normal, this.ClientRectangle);
                        normal.Dispose();
                    }
                }
            }
        }
    }
}
