/*
 * Draws a row's cover thumbnail in a 180 by 110 area, over a shadow image taken from the
 * application's Images folder when that file exists. While the mouse is over it, the formatted
 * duration is overlaid in the thumbnail's bottom-right corner.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Fenvivan
{
    public class YoutubeListviewItemImage : Control
    {
        Image Cover;
        int Duration;

        public YoutubeListviewItemImage(Image pCover, int pDuration)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
            ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            BackColor = Color.Transparent;

            Cover = pCover;
            Duration = pDuration;
            Location = new Point(0, 1);
        }

        /// <summary>
        /// Matches the 180-pixel left area the row reserves for the cover.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(180, 110); }
        }

        bool drawDuration = false;

        protected override void OnPaint(PaintEventArgs e)
        {
            // DRAW SHADOW
            if (File.Exists(Application.StartupPath + @"\Images\Shadow.png"))
            {
                // The shadow is loaded from disk on every paint and disposed right after, so no
                // file handle stays open between paints.
                Image shadowImage = Image.FromFile(Application.StartupPath + @"\Images\Shadow.png");
                e.Graphics.DrawImage(shadowImage, new Rectangle(Point.Empty, new Size(180, 110)));
                shadowImage.Dispose();
            }

            // SET RENDER MODE
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            // DRAW IMAGE
            e.Graphics.DrawImage(Cover, new Rectangle(new Point(10, 10), new Size(160, 90)), new Rectangle(new Point(0, 45), new Size(480, 270)), GraphicsUnit.Pixel);
            if (drawDuration)
            {
                String dur = Functions.ParseSeconds(Duration);
                using Font StrFont = new Font(Font.FontFamily, 9.25f);
                SizeF StrSize = e.Graphics.MeasureString(dur, StrFont, new SizeF(154, 84));
                using SolidBrush alphaBrush = new SolidBrush(Color.FromArgb(170, Color.Black));
                using SolidBrush brush = new SolidBrush(Color.White);
                // The box is placed so its bottom-right corner lands at 170, 100, the thumbnail's
                // bottom-right corner, with 3 pixels of padding around the text.
                RectangleF rr = new RectangleF(new PointF(164 - StrSize.Width, 94 - StrSize.Height), new SizeF(StrSize.Width + 6, StrSize.Height + 6));
                e.Graphics.FillRectangle(alphaBrush, rr);
                e.Graphics.DrawString(dur, StrFont, brush, new PointF(rr.X + 3, rr.Y + 3));
            }
        }

        /// <summary>
        /// Hovering turns the duration overlay on and leaving turns it off; each change forces a
        /// repaint.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            drawDuration = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            drawDuration = false;
            Invalidate();
        }
    }
}
