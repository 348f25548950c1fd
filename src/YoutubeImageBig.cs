/*
 * Draws one cover image as a 340 by 200 control: first an optional drop-shadow picture, then a
 * cropped and scaled part of the cover on top of it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Fenvivan
{
	class YoutubeImageBig : Control
	{
		private Image Cover;

		public YoutubeImageBig(Image pCover)
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			Cover = pCover;
			Location = new Point(0, 0);
		}

		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size(340, 200);
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// The shadow file is read from disk on every paint and disposed right after drawing.
			// If the file is missing, only the cover is drawn.
			if (System.IO.File.Exists(Application.StartupPath + "\\Images\\ShadowBig.png"))
			{
				Image Shadow = Image.FromFile(Application.StartupPath + "\\Images\\ShadowBig.png");
				e.Graphics.DrawImage(Shadow, new Rectangle(Point.Empty, new Size(340, 200)));
				Shadow.Dispose();
			}

			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			// Takes the 480 by 270 region that starts 45 pixels down in the cover and scales it to
			// 320 by 180 at offset 10,10, which is two thirds of its size. This leaves a 10 pixel
			// margin on every side of the 340 by 200 control.
			e.Graphics.DrawImage(this.Cover, new Rectangle(new Point(10, 10), new Size(320, 180)), new Rectangle(new Point(0, 45), new Size(480, 270)), GraphicsUnit.Pixel);
		}
	}

    
}
