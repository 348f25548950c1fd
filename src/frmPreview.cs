/*
 * A fixed-size dialog that is filled by a Shockwave Flash player and plays a given link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AxShockwaveFlashObjects;

namespace Fenvivan
{
	public class frmPreview : System.Windows.Forms.Form
	{

		#region " Code généré par le Concepteur Windows Form "
        private AxShockwaveFlash axShockwaveFlash1;
    
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Requis par le Concepteur Windows Form
		private System.ComponentModel.IContainer components;

		//REMARQUE : la procédure suivante est requise par le Concepteur Windows Form
		//Elle peut être modifiée en utilisant le Concepteur Windows Form.  
		//Ne la modifiez pas en utilisant l'éditeur de code.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPreview));
            this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
            this.SuspendLayout();
            // 
            // axShockwaveFlash1
            // 
            this.axShockwaveFlash1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axShockwaveFlash1.Enabled = true;
            this.axShockwaveFlash1.Location = new System.Drawing.Point(0, 0);
            this.axShockwaveFlash1.Name = "axShockwaveFlash1";
            this.axShockwaveFlash1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axShockwaveFlash1.OcxState")));
            this.axShockwaveFlash1.Size = new System.Drawing.Size(640, 390);
            this.axShockwaveFlash1.TabIndex = 0;
            // 
            // frmPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 390);
            this.Controls.Add(this.axShockwaveFlash1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fenvivan | Preview";
            ((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		public frmPreview()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Sets the player's Movie to the link before showing the dialog, then blocks until it
        /// closes and returns its result.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, String link)
        {
            axShockwaveFlash1.Movie = link;
            return this.ShowDialog(owner);
        }
	}
}
