namespace Fenvivan {
    partial class frmSearch {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearch));
            this.youtubeSearchListview1 = new YoutubeSearchListview();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtSearch = new YoutubeTextbox();
            this.btnSearch = new YoutubeButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // youtubeSearchListview1
            // 
            this.youtubeSearchListview1.BackMessage = "Waiting ...";
            this.youtubeSearchListview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.youtubeSearchListview1.Location = new System.Drawing.Point(0, 52);
            this.youtubeSearchListview1.Name = "youtubeSearchListview1";
            this.youtubeSearchListview1.Size = new System.Drawing.Size(650, 334);
            this.youtubeSearchListview1.TabIndex = 2;
            this.youtubeSearchListview1.Text = "youtubeSearchListview1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtSearch);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(650, 52);
            this.panel1.TabIndex = 3;
            // 
            // txtSearch
            // 
            this.txtSearch.BackColor = System.Drawing.Color.Transparent;
            this.txtSearch.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSearch.Font = new System.Drawing.Font("Arial", 9F);
            this.txtSearch.Location = new System.Drawing.Point(12, 12);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(545, 28);
            this.txtSearch.TabIndex = 3;
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSearch.HorizontalPadding = 10;
            this.btnSearch.Location = new System.Drawing.Point(563, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 30);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "Search";
            this.btnSearch.VerticalPadding = 0;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // frmSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 386);
            this.Controls.Add(this.youtubeSearchListview1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(666, 418);
            this.Name = "frmSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fenvivan | Search";
            this.Load += new System.EventHandler(this.frmSearch_Load);
            this.Resize += new System.EventHandler(this.frmSearch_Resize);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private YoutubeSearchListview youtubeSearchListview1;
        private System.Windows.Forms.Panel panel1;
        private YoutubeButton btnSearch;
        private YoutubeTextbox txtSearch;



    }
}
