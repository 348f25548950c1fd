namespace Fenvivan
{
    partial class frmOptions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptions));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCancel = new Fenvivan.YoutubeButton();
            this.nudMaximumSimultaneousDownloads = new Fenvivan.YoutubeNumericUpDown();
            this.cb3D = new Fenvivan.YoutubeCheckbox();
            this.cbQuality = new Fenvivan.YoutubeListbox();
            this.cbVideoFormat = new Fenvivan.YoutubeListbox();
            this.txtSavePath = new Fenvivan.YoutubeTextbox();
            this.btnBrowse = new Fenvivan.YoutubeButton();
            this.cbDuplicates = new Fenvivan.YoutubeListbox();
            this.cbAddToiTunes = new Fenvivan.YoutubeCheckbox();
            this.cbiTunesNewPlaylist = new Fenvivan.YoutubeCheckbox();
            this.cbAudioFormat = new Fenvivan.YoutubeListbox();
            this.cbConvertVideo = new Fenvivan.YoutubeCheckbox();
            this.cbDeleteVideoFiles = new Fenvivan.YoutubeCheckbox();
            this.btnOK = new Fenvivan.YoutubeButton();
            this.btnCheckNow = new Fenvivan.YoutubeButton();
            this.cbCheckForUpdates = new Fenvivan.YoutubeCheckbox();
            this.cbOpenInExplorer = new Fenvivan.YoutubeCheckbox();
            this.cbParseArtistAndTitle = new Fenvivan.YoutubeCheckbox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Save Path:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Audio Format:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnCheckNow);
            this.groupBox1.Controls.Add(this.cbCheckForUpdates);
            this.groupBox1.Controls.Add(this.cbOpenInExplorer);
            this.groupBox1.Controls.Add(this.cbParseArtistAndTitle);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(293, 86);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "General";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.nudMaximumSimultaneousDownloads);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.txtSavePath);
            this.groupBox2.Controls.Add(this.btnBrowse);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.groupBox2.Location = new System.Drawing.Point(12, 104);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(293, 476);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Output";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cb3D);
            this.groupBox6.Controls.Add(this.cbQuality);
            this.groupBox6.Controls.Add(this.label4);
            this.groupBox6.Controls.Add(this.cbVideoFormat);
            this.groupBox6.Controls.Add(this.label3);
            this.groupBox6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.groupBox6.Location = new System.Drawing.Point(6, 80);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(281, 108);
            this.groupBox6.TabIndex = 15;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Quality";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(141, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Quality:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Video Format:";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cbDuplicates);
            this.groupBox5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.groupBox5.Location = new System.Drawing.Point(6, 381);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(281, 86);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Duplicates";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbAddToiTunes);
            this.groupBox4.Controls.Add(this.cbiTunesNewPlaylist);
            this.groupBox4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.groupBox4.Location = new System.Drawing.Point(6, 310);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(281, 65);
            this.groupBox4.TabIndex = 11;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "iTunes";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbAudioFormat);
            this.groupBox3.Controls.Add(this.cbConvertVideo);
            this.groupBox3.Controls.Add(this.cbDeleteVideoFiles);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.groupBox3.Location = new System.Drawing.Point(6, 194);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(281, 110);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Conversion";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(172, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Maximum simultaneous downloads:";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.HorizontalPadding = 10;
            this.btnCancel.Location = new System.Drawing.Point(12, 586);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(143, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.VerticalPadding = 0;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // nudMaximumSimultaneousDownloads
            // 
            this.nudMaximumSimultaneousDownloads.Location = new System.Drawing.Point(184, 50);
            this.nudMaximumSimultaneousDownloads.Maximum = 10;
            this.nudMaximumSimultaneousDownloads.Minimum = 1;
            this.nudMaximumSimultaneousDownloads.Name = "nudMaximumSimultaneousDownloads";
            this.nudMaximumSimultaneousDownloads.Size = new System.Drawing.Size(58, 24);
            this.nudMaximumSimultaneousDownloads.TabIndex = 17;
            this.nudMaximumSimultaneousDownloads.Text = "youtubeNumericUpDown1";
            this.nudMaximumSimultaneousDownloads.Value = 2;
            // 
            // cb3D
            // 
            this.cb3D.BackColor = System.Drawing.Color.Transparent;
            this.cb3D.Checked = false;
            this.cb3D.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cb3D.Location = new System.Drawing.Point(9, 82);
            this.cb3D.Name = "cb3D";
            this.cb3D.Size = new System.Drawing.Size(39, 17);
            this.cb3D.TabIndex = 13;
            this.cb3D.Text = "3D";
            // 
            // cbQuality
            // 
            this.cbQuality.BackColor = System.Drawing.Color.Transparent;
            this.cbQuality.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbQuality.ItemCount = 4;
            this.cbQuality.Location = new System.Drawing.Point(189, 19);
            this.cbQuality.Name = "cbQuality";
            this.cbQuality.SelectedItem = null;
            this.cbQuality.Size = new System.Drawing.Size(83, 80);
            this.cbQuality.TabIndex = 12;
            this.cbQuality.Text = "youtubeListbox1";
            // 
            // cbVideoFormat
            // 
            this.cbVideoFormat.BackColor = System.Drawing.Color.Transparent;
            this.cbVideoFormat.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbVideoFormat.ItemCount = 4;
            this.cbVideoFormat.Location = new System.Drawing.Point(84, 19);
            this.cbVideoFormat.Name = "cbVideoFormat";
            this.cbVideoFormat.SelectedItem = null;
            this.cbVideoFormat.Size = new System.Drawing.Size(51, 80);
            this.cbVideoFormat.TabIndex = 10;
            this.cbVideoFormat.Text = "youtubeListbox1";
            // 
            // txtSavePath
            // 
            this.txtSavePath.BackColor = System.Drawing.Color.Transparent;
            this.txtSavePath.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSavePath.Font = new System.Drawing.Font("Arial", 8F);
            this.txtSavePath.Location = new System.Drawing.Point(72, 17);
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.Size = new System.Drawing.Size(138, 27);
            this.txtSavePath.TabIndex = 5;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowse.HorizontalPadding = 10;
            this.btnBrowse.Location = new System.Drawing.Point(216, 17);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(71, 27);
            this.btnBrowse.TabIndex = 6;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.VerticalPadding = 0;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // cbDuplicates
            // 
            this.cbDuplicates.BackColor = System.Drawing.Color.Transparent;
            this.cbDuplicates.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbDuplicates.ItemCount = 3;
            this.cbDuplicates.Location = new System.Drawing.Point(6, 19);
            this.cbDuplicates.Name = "cbDuplicates";
            this.cbDuplicates.SelectedItem = null;
            this.cbDuplicates.Size = new System.Drawing.Size(131, 60);
            this.cbDuplicates.TabIndex = 15;
            this.cbDuplicates.Text = "youtubeListbox1";
            // 
            // cbAddToiTunes
            // 
            this.cbAddToiTunes.BackColor = System.Drawing.Color.Transparent;
            this.cbAddToiTunes.Checked = true;
            this.cbAddToiTunes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbAddToiTunes.Location = new System.Drawing.Point(6, 19);
            this.cbAddToiTunes.Name = "cbAddToiTunes";
            this.cbAddToiTunes.Size = new System.Drawing.Size(184, 17);
            this.cbAddToiTunes.TabIndex = 12;
            this.cbAddToiTunes.Text = "Add supported files to iTunes";
            this.cbAddToiTunes.CheckedChanged += new System.EventHandler(this.cbAddToiTunes_CheckedChanged);
            // 
            // cbiTunesNewPlaylist
            // 
            this.cbiTunesNewPlaylist.BackColor = System.Drawing.Color.Transparent;
            this.cbiTunesNewPlaylist.Checked = true;
            this.cbiTunesNewPlaylist.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbiTunesNewPlaylist.Location = new System.Drawing.Point(6, 42);
            this.cbiTunesNewPlaylist.Name = "cbiTunesNewPlaylist";
            this.cbiTunesNewPlaylist.Size = new System.Drawing.Size(127, 17);
            this.cbiTunesNewPlaylist.TabIndex = 13;
            this.cbiTunesNewPlaylist.Text = "Add to new playlist";
            // 
            // cbAudioFormat
            // 
            this.cbAudioFormat.BackColor = System.Drawing.Color.Transparent;
            this.cbAudioFormat.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbAudioFormat.ItemCount = 2;
            this.cbAudioFormat.Location = new System.Drawing.Point(84, 39);
            this.cbAudioFormat.Name = "cbAudioFormat";
            this.cbAudioFormat.SelectedItem = null;
            this.cbAudioFormat.Size = new System.Drawing.Size(51, 40);
            this.cbAudioFormat.TabIndex = 9;
            this.cbAudioFormat.Text = "youtubeListbox1";
            // 
            // cbConvertVideo
            // 
            this.cbConvertVideo.BackColor = System.Drawing.Color.Transparent;
            this.cbConvertVideo.Checked = true;
            this.cbConvertVideo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbConvertVideo.Location = new System.Drawing.Point(6, 19);
            this.cbConvertVideo.Name = "cbConvertVideo";
            this.cbConvertVideo.Size = new System.Drawing.Size(170, 17);
            this.cbConvertVideo.TabIndex = 8;
            this.cbConvertVideo.Text = "Convert downloaded video";
            // 
            // cbDeleteVideoFiles
            // 
            this.cbDeleteVideoFiles.BackColor = System.Drawing.Color.Transparent;
            this.cbDeleteVideoFiles.Checked = true;
            this.cbDeleteVideoFiles.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbDeleteVideoFiles.Location = new System.Drawing.Point(6, 88);
            this.cbDeleteVideoFiles.Name = "cbDeleteVideoFiles";
            this.cbDeleteVideoFiles.Size = new System.Drawing.Size(184, 17);
            this.cbDeleteVideoFiles.TabIndex = 10;
            this.cbDeleteVideoFiles.Text = "Delete video after conversion";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.HorizontalPadding = 10;
            this.btnOK.Location = new System.Drawing.Point(161, 586);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(143, 23);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "OK";
            this.btnOK.VerticalPadding = 0;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCheckNow
            // 
            this.btnCheckNow.BackColor = System.Drawing.Color.Transparent;
            this.btnCheckNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCheckNow.HorizontalPadding = 0;
            this.btnCheckNow.Location = new System.Drawing.Point(136, 18);
            this.btnCheckNow.Name = "btnCheckNow";
            this.btnCheckNow.Size = new System.Drawing.Size(81, 20);
            this.btnCheckNow.TabIndex = 15;
            this.btnCheckNow.Text = "Check Now";
            this.btnCheckNow.VerticalPadding = 0;
            this.btnCheckNow.Click += new System.EventHandler(this.btnCheckNow_Click);
            // 
            // cbCheckForUpdates
            // 
            this.cbCheckForUpdates.BackColor = System.Drawing.Color.Transparent;
            this.cbCheckForUpdates.Checked = true;
            this.cbCheckForUpdates.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbCheckForUpdates.Location = new System.Drawing.Point(6, 18);
            this.cbCheckForUpdates.Name = "cbCheckForUpdates";
            this.cbCheckForUpdates.Size = new System.Drawing.Size(124, 17);
            this.cbCheckForUpdates.TabIndex = 1;
            this.cbCheckForUpdates.Text = "Check for updates";
            // 
            // cbOpenInExplorer
            // 
            this.cbOpenInExplorer.BackColor = System.Drawing.Color.Transparent;
            this.cbOpenInExplorer.Checked = false;
            this.cbOpenInExplorer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbOpenInExplorer.Location = new System.Drawing.Point(6, 42);
            this.cbOpenInExplorer.Name = "cbOpenInExplorer";
            this.cbOpenInExplorer.Size = new System.Drawing.Size(236, 17);
            this.cbOpenInExplorer.TabIndex = 2;
            this.cbOpenInExplorer.Text = "Open output directory when completed";
            // 
            // cbParseArtistAndTitle
            // 
            this.cbParseArtistAndTitle.BackColor = System.Drawing.Color.Transparent;
            this.cbParseArtistAndTitle.Checked = true;
            this.cbParseArtistAndTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbParseArtistAndTitle.Location = new System.Drawing.Point(6, 65);
            this.cbParseArtistAndTitle.Name = "cbParseArtistAndTitle";
            this.cbParseArtistAndTitle.Size = new System.Drawing.Size(179, 17);
            this.cbParseArtistAndTitle.TabIndex = 3;
            this.cbParseArtistAndTitle.Text = "Parse artist & title if possible";
            // 
            // frmOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 622);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fenvivan | Options";
            this.Load += new System.EventHandler(this.frmOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private YoutubeCheckbox cbDeleteVideoFiles;
        private YoutubeCheckbox cbOpenInExplorer;
        private YoutubeCheckbox cbAddToiTunes;
        private YoutubeCheckbox cbiTunesNewPlaylist;
        private YoutubeCheckbox cbParseArtistAndTitle;
        private System.Windows.Forms.Label label2;
        private YoutubeCheckbox cbCheckForUpdates;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private YoutubeButton btnBrowse;
        private YoutubeButton btnOK;
        private YoutubeButton btnCancel;
        private YoutubeListbox cbAudioFormat;
        private YoutubeListbox cbDuplicates;
        private YoutubeTextbox txtSavePath;
        private YoutubeButton btnCheckNow;
        private System.Windows.Forms.GroupBox groupBox6;
        private YoutubeListbox cbVideoFormat;
        private System.Windows.Forms.Label label3;
        private YoutubeListbox cbQuality;
        private System.Windows.Forms.Label label4;
        private YoutubeCheckbox cb3D;
        private YoutubeCheckbox cbConvertVideo;
        private YoutubeNumericUpDown nudMaximumSimultaneousDownloads;
        private System.Windows.Forms.Label label5;
    }
}
