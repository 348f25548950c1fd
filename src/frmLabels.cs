/*
 * Shows a modal dialog where the user edits a video's title, artist and album and picks one of its
 * qualities, and writes those choices back on OK. ShowDialog copies the video into the text boxes
 * and fills the quality list through populateListview. It then blocks until btnOK_Click or
 * btnCancel_Click sets DialogResult. The index of the chosen list item is kept in selectedIndex
 * and used as the index into VideoQualityCollection. lblQuality shows the chosen quality and is
 * refreshed by populateListview, by the selection handler that the Load handler wires up, and
 * after the More Info dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using System.ComponentModel;

namespace Fenvivan
{
    public class frmLabels : Form
    {
        /// <summary>
        /// The video being edited. ShowDialog sets it, and populateListview and the list and More
        /// Info handlers read it, so they all assume ShowDialog ran first.
        /// </summary>
        YoutubeVideo Video;
        /// <summary>
        /// The list item of the video's current quality, or null if no quality matched. OnLoad
        /// scrolls it into view.
        /// </summary>
        ListViewItem selectedItem;
        /// <summary>
        /// The index of the chosen list item. Both OK and the More Info dialog set it, and the OK
        /// path in ShowDialog uses it as an index into VideoQualityCollection.
        /// </summary>
        int selectedIndex;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private YoutubeTextbox txtTitle;
        private YoutubeTextbox txtAlbum;
        private YoutubeTextbox txtArtist;
        private ListView lvQualities;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader4;
        private Label label4;
        private Label lblQuality;
        private YoutubeButton btnOK;
        private YoutubeButton btnCancel;
        private YoutubeButton btnMoreInfo;
        private ColumnHeader columnHeader3;

        public frmLabels()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns the same video object, updated, when the user confirms with OK. On Cancel, or
        /// when the window is closed, it returns null, and this method writes nothing to pVideo.
        /// </summary>
        public YoutubeVideo ShowDialog(IWin32Window owner, YoutubeVideo pVideo)
        {
            Video = pVideo;
            // The cover control is built in code because it is made from this video's Cover.
            this.Controls.Add(new YoutubeImageBig(Video.Cover));

            txtTitle.Text = Video.Title;
            txtArtist.Text = Video.Artist;
            txtAlbum.Text = Video.Album;

            // The list is filled before the dialog opens, so the preselected item and lblQuality
            // already show the current quality. Scrolling to that item waits for OnLoad.
            selectedItem = this.populateListview();

            if (base.ShowDialog(owner) == DialogResult.OK)
            {
                Video.Title = txtTitle.Text;
                Video.Artist = txtArtist.Text;
                Video.Album = txtAlbum.Text;
                // A list index picks the matching quality only while the list holds exactly one
                // item per quality, in collection order.
                Video.VideoQuality = Video.VideoQualityCollection[selectedIndex];
                return Video;
            }
            else
            {
                return null;
            }
        }
        protected override void OnLoad(EventArgs e) 
        {
            // base.OnLoad raises Load first, which subscribes the selection handler. The list has
            // its handle by then, so EnsureVisible can scroll.
            base.OnLoad(e);
 
            if (selectedItem != null) 
            {
                selectedItem.EnsureVisible();
            }
        }
        

        /// <summary>
        /// Builds one group per container and one item per quality, in collection order, then
        /// returns the item that equals Video.VideoQuality. The four cases differ only in the group
        /// they add to.
        /// </summary>
        private ListViewItem populateListview()
        {
            ListViewGroup lvgWebm = new ListViewGroup("WebM");
            ListViewGroup lvgMp4 = new ListViewGroup("MP4");
            ListViewGroup lvgFlv = new ListViewGroup("FLV");
            ListViewGroup lvg3gp = new ListViewGroup("3GP");
            lvQualities.Groups.AddRange(new ListViewGroup[] { lvgWebm, lvgMp4, lvgFlv, lvg3gp });

            // This local shadows the field of the same name. The caller stores the returned value.
            ListViewItem selectedItem = null;
            
            foreach (YoutubeVideoQuality Quality in Video.VideoQualityCollection)
            {
                switch (Quality.DefaultContainer)
                {
                    case "WebM":
                        // The item text is the resolution plus tags. For example, VideoResolution
                        // "720p" with IsHD true and Is3D false gives "720p (HD)". The subitems
                        // follow the columns Size, Resolution and Audio Bitrate.
                        ListViewItem itmWebm = new ListViewItem(Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : ""), lvgWebm);
                        itmWebm.SubItems.Add(Functions.sizeToString(Quality.Size));
                        itmWebm.SubItems.Add(Quality.Resolution);
                        itmWebm.SubItems.Add(Quality.AudioBitrateString);
                        lvQualities.Items.Add(itmWebm);
                        // The selection is made before the selection handler is wired, so
                        // lblQuality is set here directly. If no quality matches, the label keeps
                        // the designer's placeholder text.
                        if (Quality == Video.VideoQuality)
                        {
                            selectedItem = itmWebm;
                            itmWebm.Selected = true;
                            lblQuality.Text = Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : "") + " - " + Functions.sizeToString(Quality.Size) + " - " + Quality.AudioBitrateString;
                        }
                        break;
                    case "MP4":
                        ListViewItem itmMp4 = new ListViewItem(Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : ""), lvgMp4);
                        itmMp4.SubItems.Add(Functions.sizeToString(Quality.Size));
                        itmMp4.SubItems.Add(Quality.Resolution);
                        itmMp4.SubItems.Add(Quality.AudioBitrateString);
                        lvQualities.Items.Add(itmMp4);
                        if (Quality == Video.VideoQuality)
                        {
                            selectedItem = itmMp4;
                            itmMp4.Selected = true;
                            lblQuality.Text = Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : "") + " - " + Functions.sizeToString(Quality.Size) + " - " + Quality.AudioBitrateString;
                        }
                        break;
                    case "FLV":
                        ListViewItem itmFlv = new ListViewItem(Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : ""), lvgFlv);
                        itmFlv.SubItems.Add(Functions.sizeToString(Quality.Size));
                        itmFlv.SubItems.Add(Quality.Resolution);
                        itmFlv.SubItems.Add(Quality.AudioBitrateString);
                        lvQualities.Items.Add(itmFlv);
                        if (Quality == Video.VideoQuality)
                        {
                            selectedItem = itmFlv;
                            itmFlv.Selected = true;
                            lblQuality.Text = Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : "") + " - " + Functions.sizeToString(Quality.Size) + " - " + Quality.AudioBitrateString;
                        }
                        break;
                    case "3GP":
                        ListViewItem itm3gp = new ListViewItem(Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : ""), lvg3gp);
                        itm3gp.SubItems.Add(Functions.sizeToString(Quality.Size));
                        itm3gp.SubItems.Add(Quality.Resolution);
                        itm3gp.SubItems.Add(Quality.AudioBitrateString);
                        lvQualities.Items.Add(itm3gp);
                        if (Quality == Video.VideoQuality)
                        {
                            selectedItem = itm3gp;
                            itm3gp.Selected = true;
                            lblQuality.Text = Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : "") + " - " + Functions.sizeToString(Quality.Size) + " - " + Quality.AudioBitrateString;
                        }
                        break;
                    // A quality with any other container gets no item, so every later list index
                    // differs from its collection index.
                    default:
                        break;

                }
                    
            }
            
            return selectedItem;
        }

        #region EventHandlers


        /// <summary>
        /// When a check fails, the method returns without setting DialogResult, so the dialog stays
        /// open. Only the title must be non-blank; artist and album may be empty.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtTitle.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter a title !", "Information Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // With nothing selected, the method returns quietly and the dialog stays open.
            if (lvQualities.SelectedIndices.Count == 0)
                return;
            // MultiSelect is off in the designer, so index 0 is the only selection.
            selectedIndex = lvQualities.SelectedIndices[0];
            // Setting DialogResult closes the modal form, and base.ShowDialog in ShowDialog
            // returns OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnMoreInfo_Click(object sender, EventArgs e)
        {
            // Does nothing unless a quality is highlighted in the list.
            if (lvQualities.SelectedIndices.Count > 0)
            {
                if (lvQualities.IsHandleCreated)
                {
                    frmQualities frmQ = new frmQualities();
                    // A copy carries the highlighted quality, so the video itself is only written on OK.
                    YoutubeVideo pVideo = new YoutubeVideo(Video.ID, Video.Link, Video.Title, Video.Artist, Video.Album, Video.Duration) { VideoQualityCollection = Video.VideoQualityCollection };
                    pVideo.VideoQuality = Video.VideoQualityCollection[lvQualities.SelectedIndices[0]];
                    // frmQualities returns a chosen index, or -1 when nothing was picked. The
                    // index is used directly on lvQualities.Items, so it must follow collection
                    // order.
                    int selindex = frmQ.ShowDialog(this, pVideo);
                    if (selindex != -1)
                    {
                        selectedIndex = selindex;
                        // With MultiSelect off, this replaces the earlier selection. Because the
                        // handler is wired by now, it also raises SelectedIndexChanged.
                        lvQualities.Items[selindex].Selected = true;
                        lvQualities.EnsureVisible(selindex);

                        // After the line above, SelectedIndices[0] equals selindex, so this reads
                        // the quality that was just picked.
                        YoutubeVideoQuality Quality = Video.VideoQualityCollection[lvQualities.SelectedIndices[0]];
                        lblQuality.Text = Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : "") + " - " + Functions.sizeToString(Quality.Size) + " - " + Quality.AudioBitrateString;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps lblQuality in step with the highlighted row. A change that leaves nothing selected
        /// keeps the last text.
        /// </summary>
        private void lvQualities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvQualities.SelectedIndices.Count > 0)
            {
                if (lvQualities.IsHandleCreated)
                {
                    YoutubeVideoQuality Quality = Video.VideoQualityCollection[lvQualities.SelectedIndices[0]];
                    lblQuality.Text = Quality.VideoResolution + (Quality.IsHD ? " (HD)" : "") + (Quality.Is3D ? " (3D)" : "") + " - " + Functions.sizeToString(Quality.Size) + " - " + Quality.AudioBitrateString;
                }
            }
        }
        private void frmLabels_Load(object sender, EventArgs e)
        {
            // This is subscribed in Load, after populateListview has already made its selection,
            // so that earlier selection never reaches the handler.
            this.lvQualities.SelectedIndexChanged += new EventHandler(lvQualities_SelectedIndexChanged);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog, and ShowDialog returns null.
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it has been assigned. Child controls are disposed
            // through base.Dispose along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLabels));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lvQualities = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.lblQuality = new System.Windows.Forms.Label();
            this.txtAlbum = new YoutubeTextbox();
            this.txtArtist = new YoutubeTextbox();
            this.txtTitle = new YoutubeTextbox();
            this.btnMoreInfo = new YoutubeButton();
            this.btnCancel = new YoutubeButton();
            this.btnOK = new YoutubeButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 207);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Title:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 242);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Atist:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 275);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Album:";
            // 
            // txtAlbum
            // 
            this.txtAlbum.BackColor = System.Drawing.Color.Transparent;
            this.txtAlbum.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtAlbum.Font = new System.Drawing.Font("Arial", 9F);
            this.txtAlbum.Location = new System.Drawing.Point(55, 268);
            this.txtAlbum.Name = "txtAlbum";
            this.txtAlbum.Size = new System.Drawing.Size(275, 28);
            this.txtAlbum.TabIndex = 18;
            // 
            // txtArtist
            // 
            this.txtArtist.BackColor = System.Drawing.Color.Transparent;
            this.txtArtist.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtArtist.Font = new System.Drawing.Font("Arial", 9F);
            this.txtArtist.Location = new System.Drawing.Point(55, 234);
            this.txtArtist.Name = "txtArtist";
            this.txtArtist.Size = new System.Drawing.Size(275, 28);
            this.txtArtist.TabIndex = 17;
            // 
            // txtTitle
            // 
            this.txtTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtTitle.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtTitle.Font = new System.Drawing.Font("Arial", 9F);
            this.txtTitle.Location = new System.Drawing.Point(55, 200);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(275, 28);
            this.txtTitle.TabIndex = 16;
            // 
            // lvQualities
            // 
            this.lvQualities.BackColor = System.Drawing.SystemColors.Window;
            this.lvQualities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvQualities.FullRowSelect = true;
            this.lvQualities.HideSelection = false;
            this.lvQualities.Location = new System.Drawing.Point(10, 315);
            this.lvQualities.MultiSelect = false;
            this.lvQualities.Name = "lvQualities";
            this.lvQualities.Size = new System.Drawing.Size(320, 166);
            this.lvQualities.TabIndex = 0;
            this.lvQualities.UseCompatibleStateImageBehavior = false;
            this.lvQualities.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Quality";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.Width = 69;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Resolution";
            this.columnHeader3.Width = 68;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Audio Bitrate";
            this.columnHeader4.Width = 72;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.label4.Location = new System.Drawing.Point(10, 299);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Quality:";
            // 
            // lblQuality
            // 
            this.lblQuality.AutoSize = true;
            this.lblQuality.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.lblQuality.Location = new System.Drawing.Point(52, 299);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.Size = new System.Drawing.Size(156, 13);
            this.lblQuality.TabIndex = 12;
            this.lblQuality.Text = "720p (HD) - 11,2MB - 192kbit/s";
            // 
            // btnMoreInfo
            // 
            this.btnMoreInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnMoreInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMoreInfo.HorizontalPadding = 10;
            this.btnMoreInfo.Location = new System.Drawing.Point(10, 487);
            this.btnMoreInfo.Name = "btnMoreInfo";
            this.btnMoreInfo.Size = new System.Drawing.Size(320, 23);
            this.btnMoreInfo.TabIndex = 15;
            this.btnMoreInfo.Text = "View more quality information";
            this.btnMoreInfo.VerticalPadding = 0;
            this.btnMoreInfo.Click += new System.EventHandler(this.btnMoreInfo_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.HorizontalPadding = 10;
            this.btnCancel.Location = new System.Drawing.Point(10, 516);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(157, 30);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.VerticalPadding = 8;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.HorizontalPadding = 10;
            this.btnOK.Location = new System.Drawing.Point(173, 516);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(157, 30);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.VerticalPadding = 8;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmLabels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 556);
            this.Controls.Add(this.txtAlbum);
            this.Controls.Add(this.txtArtist);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.btnMoreInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblQuality);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lvQualities);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmLabels";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fenvivan | Meta Info / Quality";
            this.Load += new System.EventHandler(this.frmLabels_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
