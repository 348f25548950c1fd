// Stand-in for the Flash player ActiveX control (AxShockwaveFlashObjects). The player is a
// renderer and is not rebuilt: this plain control only shows the address it was given in Movie.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public class AxShockwaveFlash : Control, ISupportInitialize
    {
        private string movie = string.Empty;

        public AxHost.State OcxState { get; set; }

        public string Movie
        {
            get { return movie; }
            set { movie = value; Invalidate(); }
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, movie, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }
    }
}
