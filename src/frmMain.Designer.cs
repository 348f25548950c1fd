namespace Fenvivan
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancelAllDownloads = new YoutubeButton();
            this.btnAbout = new YoutubeButton();
            this.btnOpenOutputDirectory = new YoutubeButton();
            this.btnRemoveDownloadedItems = new YoutubeButton();
            this.btnSaveToFile = new YoutubeButton();
            this.btnLoadFromFile = new YoutubeButton();
            this.btnSearch = new YoutubeButton();
            this.btnOptions = new YoutubeButton();
            this.btnDownload = new YoutubeButton();
            this.btnPaste = new YoutubeButton();
            this.statusStrip1 = new YoutubeStatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.youtubeListview1 = new YoutubeListview();
            this.panel2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancelAllDownloads);
            this.panel2.Controls.Add(this.btnAbout);
            this.panel2.Controls.Add(this.btnOpenOutputDirectory);
            this.panel2.Controls.Add(this.btnRemoveDownloadedItems);
            this.panel2.Controls.Add(this.btnSaveToFile);
            this.panel2.Controls.Add(this.btnLoadFromFile);
            this.panel2.Controls.Add(this.btnSearch);
            this.panel2.Controls.Add(this.btnOptions);
            this.panel2.Controls.Add(this.btnDownload);
            this.panel2.Controls.Add(this.btnPaste);
            this.panel2.Controls.Add(this.statusStrip1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 334);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(750, 143);
            this.panel2.TabIndex = 5;
            // 
            // btnCancelAllDownloads
            // 
            this.btnCancelAllDownloads.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelAllDownloads.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancelAllDownloads.HorizontalPadding = 10;
            this.btnCancelAllDownloads.Location = new System.Drawing.Point(500, 44);
            this.btnCancelAllDownloads.Name = "btnCancelAllDownloads";
            this.btnCancelAllDownloads.Size = new System.Drawing.Size(238, 32);
            this.btnCancelAllDownloads.TabIndex = 19;
            this.btnCancelAllDownloads.Text = "Cancel All Downloads";
            this.btnCancelAllDownloads.VerticalPadding = 8;
            this.btnCancelAllDownloads.Click += new System.EventHandler(this.btnCancelAllDownloads_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.BackColor = System.Drawing.Color.Transparent;
            this.btnAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAbout.HorizontalPadding = 10;
            this.btnAbout.Location = new System.Drawing.Point(561, 82);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(177, 32);
            this.btnAbout.TabIndex = 18;
            this.btnAbout.Text = "About";
            this.btnAbout.VerticalPadding = 8;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnOpenOutputDirectory
            // 
            this.btnOpenOutputDirectory.BackColor = System.Drawing.Color.Transparent;
            this.btnOpenOutputDirectory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenOutputDirectory.HorizontalPadding = 10;
            this.btnOpenOutputDirectory.Location = new System.Drawing.Point(378, 82);
            this.btnOpenOutputDirectory.Name = "btnOpenOutputDirectory";
            this.btnOpenOutputDirectory.Size = new System.Drawing.Size(177, 32);
            this.btnOpenOutputDirectory.TabIndex = 17;
            this.btnOpenOutputDirectory.Text = "Open output directory";
            this.btnOpenOutputDirectory.VerticalPadding = 8;
            this.btnOpenOutputDirectory.Click += new System.EventHandler(this.btnOpenOutputDirectory_Click);
            // 
            // btnRemoveDownloadedItems
            // 
            this.btnRemoveDownloadedItems.BackColor = System.Drawing.Color.Transparent;
            this.btnRemoveDownloadedItems.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRemoveDownloadedItems.HorizontalPadding = 10;
            this.btnRemoveDownloadedItems.Location = new System.Drawing.Point(256, 44);
            this.btnRemoveDownloadedItems.Name = "btnRemoveDownloadedItems";
            this.btnRemoveDownloadedItems.Size = new System.Drawing.Size(238, 32);
            this.btnRemoveDownloadedItems.TabIndex = 16;
            this.btnRemoveDownloadedItems.Text = "Remove downloaded items";
            this.btnRemoveDownloadedItems.VerticalPadding = 8;
            this.btnRemoveDownloadedItems.Click += new System.EventHandler(this.btnRemoveDownloadedItems_Click);
            // 
            // btnSaveToFile
            // 
            this.btnSaveToFile.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveToFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSaveToFile.HorizontalPadding = 10;
            this.btnSaveToFile.Location = new System.Drawing.Point(195, 82);
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.Size = new System.Drawing.Size(177, 32);
            this.btnSaveToFile.TabIndex = 15;
            this.btnSaveToFile.Text = "Save to file";
            this.btnSaveToFile.VerticalPadding = 8;
            this.btnSaveToFile.Click += new System.EventHandler(this.btnSaveToFile_Click);
            // 
            // btnLoadFromFile
            // 
            this.btnLoadFromFile.BackColor = System.Drawing.Color.Transparent;
            this.btnLoadFromFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLoadFromFile.HorizontalPadding = 10;
            this.btnLoadFromFile.Location = new System.Drawing.Point(12, 82);
            this.btnLoadFromFile.Name = "btnLoadFromFile";
            this.btnLoadFromFile.Size = new System.Drawing.Size(177, 32);
            this.btnLoadFromFile.TabIndex = 14;
            this.btnLoadFromFile.Text = "Load from file";
            this.btnLoadFromFile.VerticalPadding = 8;
            this.btnLoadFromFile.Click += new System.EventHandler(this.btnLoadFromFile_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSearch.HorizontalPadding = 10;
            this.btnSearch.Location = new System.Drawing.Point(12, 44);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(238, 32);
            this.btnSearch.TabIndex = 13;
            this.btnSearch.Text = "Search";
            this.btnSearch.VerticalPadding = 8;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnOptions
            // 
            this.btnOptions.BackColor = System.Drawing.Color.Transparent;
            this.btnOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOptions.HorizontalPadding = 10;
            this.btnOptions.Location = new System.Drawing.Point(500, 6);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(238, 32);
            this.btnOptions.TabIndex = 12;
            this.btnOptions.Text = "Options";
            this.btnOptions.VerticalPadding = 8;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.BackColor = System.Drawing.Color.Transparent;
            this.btnDownload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownload.HorizontalPadding = 10;
            this.btnDownload.Location = new System.Drawing.Point(256, 6);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(238, 32);
            this.btnDownload.TabIndex = 11;
            this.btnDownload.Text = "Download";
            this.btnDownload.VerticalPadding = 8;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.BackColor = System.Drawing.Color.Transparent;
            this.btnPaste.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPaste.HorizontalPadding = 10;
            this.btnPaste.Location = new System.Drawing.Point(12, 6);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(238, 32);
            this.btnPaste.TabIndex = 10;
            this.btnPaste.Text = "Paste";
            this.btnPaste.VerticalPadding = 8;
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 121);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(750, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Arial", 9F);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(60, 17);
            this.lblStatus.Text = "Waiting ...";
            // 
            // youtubeListview1
            // 
            this.youtubeListview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.youtubeListview1.Location = new System.Drawing.Point(0, 0);
            this.youtubeListview1.MinimumSize = new System.Drawing.Size(500, 334);
            this.youtubeListview1.Name = "youtubeListview1";
            this.youtubeListview1.Size = new System.Drawing.Size(750, 334);
            this.youtubeListview1.TabIndex = 0;
            this.youtubeListview1.Text = "youtubeListview1";
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 477);
            this.Controls.Add(this.youtubeListview1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fenvivan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmMain_DragEnter);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        private YoutubeListview youtubeListview1;
        private System.Windows.Forms.Panel panel2;
        private YoutubeStatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private YoutubeButton btnRemoveDownloadedItems;
        private YoutubeButton btnSaveToFile;
        private YoutubeButton btnLoadFromFile;
        private YoutubeButton btnSearch;
        private YoutubeButton btnOptions;
        private YoutubeButton btnDownload;
        private YoutubeButton btnPaste;
        private YoutubeButton btnAbout;
        private YoutubeButton btnOpenOutputDirectory;
        private YoutubeButton btnCancelAllDownloads;
    }
}
