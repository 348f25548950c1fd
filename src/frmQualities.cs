/*
 * Modal dialog that lists a video's qualities grouped by container and returns the list position
 * of the one the user picks. ShowDialog(owner, video) fills the list before showing the form and
 * preselects the row matching the video's current quality, which OnLoad then scrolls into view. OK
 * stores the selected row's index, and any other way of closing returns -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Fenvivan
{
    public partial class frmQualities : Form
    {
        private YoutubeVideo Video;
        /// <summary>
        /// The preselected row, or null when no quality matched.
        /// </summary>
        private ListViewItem selectedItem;
        /// <summary>
        /// Index into lvQualities.Items. Only btnOK_Click writes it, and it is read only after an
        /// OK result.
        /// </summary>
        private int selectedIndex;

        #region Constructors

        public frmQualities()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        public int ShowDialog(IWin32Window owner, YoutubeVideo pVideo)
        {
            this.Video = pVideo;
            // The list must be filled before base.ShowDialog, because OnLoad runs inside that call
            // and needs selectedItem.
            this.selectedItem = this.populateListview();

            if (base.ShowDialog(owner) == DialogResult.OK)
            {
                // The index counts rows in the order they were added. That is collection order,
                // minus any quality whose DefaultContainer matches none of the four cases, so it
                // can differ from the quality's position in VideoQualityCollection.
                return this.selectedIndex;
            }

            return -1;
        }

        #endregion

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (this.selectedItem != null)
            {
                // Called once the form loads, so the list scrolls to the preselected row.
                this.selectedItem.EnsureVisible();
            }
        }

        #endregion

        #region Methods

        private ListViewItem populateListview()
        {
            // One group per known container, and the groups appear in the order they are added
            // here.
            ListViewGroup webm = new ListViewGroup("WebM");
            ListViewGroup mp4 = new ListViewGroup("MP4");
            ListViewGroup flv = new ListViewGroup("FLV");
            ListViewGroup _3gp = new ListViewGroup("3GP");
            this.lvQualities.Groups.AddRange(new ListViewGroup[] { webm, mp4, flv, _3gp});

            ListViewItem selectedItem = null;

            foreach (YoutubeVideoQuality quality in Video.VideoQualityCollection)
            {
                // The four cases differ only in the group each row joins. The first column is
                // VideoResolution, followed by " (HD)" and/or " (3D)" when those flags are set.
                // The sub-items must follow the designer's column order: size, resolution, audio
                // encoding, audio bitrate, video encoding, video bitrate, video profile.
                switch (quality.DefaultContainer)
                {
                    case "WebM":
                        ListViewItem webmItem = new ListViewItem(quality.VideoResolution + (quality.IsHD ? " (HD)" : "") + (quality.Is3D ? " (3D)" : "") , webm);
                        webmItem.SubItems.Add(Functions.sizeToString(quality.Size));
                        webmItem.SubItems.Add(quality.Resolution);
                        webmItem.SubItems.Add(quality.AudioEncoding);
                        webmItem.SubItems.Add(quality.AudioBitrateString);
                        webmItem.SubItems.Add(quality.VideoEncoding);
                        webmItem.SubItems.Add(quality.VideoBitrate);
                        webmItem.SubItems.Add(quality.VideoProfile);

                        // The row whose quality == Video.VideoQuality is marked selected and
                        // remembered, and if several match, the last one is returned.
                        if (quality == Video.VideoQuality)
                        {
                            selectedItem = webmItem;
                            webmItem.Selected = true;
                        }

                        lvQualities.Items.Add(webmItem);
                        break;
                    case "MP4":
                        ListViewItem mp4Item = new ListViewItem(quality.VideoResolution + (quality.IsHD ? " (HD)" : "") + (quality.Is3D ? " (3D)" : ""), mp4);
                        mp4Item.SubItems.Add(Functions.sizeToString(quality.Size));
                        mp4Item.SubItems.Add(quality.Resolution);
                        mp4Item.SubItems.Add(quality.AudioEncoding);
                        mp4Item.SubItems.Add(quality.AudioBitrateString);
                        mp4Item.SubItems.Add(quality.VideoEncoding);
                        mp4Item.SubItems.Add(quality.VideoBitrate);
                        mp4Item.SubItems.Add(quality.VideoProfile);

                        if (quality == Video.VideoQuality)
                        {
                            selectedItem = mp4Item;
                            mp4Item.Selected = true;
                        }

                        lvQualities.Items.Add(mp4Item);
                        break;
                    case "FLV":
                        ListViewItem flvItem = new ListViewItem(quality.VideoResolution + (quality.IsHD ? " (HD)" : "") + (quality.Is3D ? " (3D)" : ""), flv);
                        flvItem.SubItems.Add(Functions.sizeToString(quality.Size));
                        flvItem.SubItems.Add(quality.Resolution);
                        flvItem.SubItems.Add(quality.AudioEncoding);
                        flvItem.SubItems.Add(quality.AudioBitrateString);
                        flvItem.SubItems.Add(quality.VideoEncoding);
                        flvItem.SubItems.Add(quality.VideoBitrate);
                        flvItem.SubItems.Add(quality.VideoProfile);

                        if (quality == Video.VideoQuality)
                        {
                            selectedItem = flvItem;
                            flvItem.Selected = true;
                        }

                        lvQualities.Items.Add(flvItem);
                        break;
                    case "3GP":
                        ListViewItem _3gpItem = new ListViewItem(quality.VideoResolution + (quality.IsHD ? " (HD)" : "") + (quality.Is3D ? " (3D)" : ""), _3gp);
                        _3gpItem.SubItems.Add(Functions.sizeToString(quality.Size));
                        _3gpItem.SubItems.Add(quality.Resolution);
                        _3gpItem.SubItems.Add(quality.AudioEncoding);
                        _3gpItem.SubItems.Add(quality.AudioBitrateString);
                        _3gpItem.SubItems.Add(quality.VideoEncoding);
                        _3gpItem.SubItems.Add(quality.VideoBitrate);
                        _3gpItem.SubItems.Add(quality.VideoProfile);

                        if (quality == Video.VideoQuality)
                        {
                            selectedItem = _3gpItem;
                            _3gpItem.Selected = true;
                        }

                        lvQualities.Items.Add(_3gpItem);
                        break;
                }
            }

            return selectedItem;
        }

        #endregion

        #region Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click does nothing and the dialog stays open.
            if (lvQualities.SelectedIndices.Count == 0)
            {
                return;
            }

            this.selectedIndex = lvQualities.SelectedIndices[0];
            // Setting DialogResult on a modal form closes it and makes base.ShowDialog return this
            // value.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion
    }
}
