/*
 * Shows one video as a fixed-height row holding its cover, title, artist, buttons and progress,
 * and drives that video's download, optional conversion and tagging. Once the video reports its
 * quality list, the labels button opens a dialog that may swap in a new video. Download then
 * checks for an existing file and starts an asynchronous web download. On success the row either
 * hands itself to the converter or goes straight to Complete, which writes tags and raises
 * DownloadCompleted. Cancel, SetError and the completion handlers share the Downloading,
 * Downloaded and Canceled flags and reset the buttons, and every UI change goes through a helper
 * that marshals onto the control's thread. Prepare must run after the row is parented in a
 * container inside a list view inside the main form, because it casts up that chain.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using TagLib;
using File = System.IO.File;

namespace Fenvivan
{
    public class YoutubeListviewItem : Control
    {
        /// <summary>
        /// Each delegate lets a UI helper below re-invoke itself on the owning control's thread
        /// through Invoke.
        /// </summary>
        delegate void UpdateLabelStringDelegate(String s);
        delegate void UpdateProgressBarDelegate(DownloadProgressChangedEventArgs e);
        delegate void UpdateProgressBarValueDelegate(int val);
        delegate void conversionButtonEnabledDelegate(Boolean state);
        delegate void downloadButtonVisibleDelegate(Boolean state);
        delegate void labelsButtonEnabledDelegate(Boolean state);
        delegate void labelsButtonUpdateDelegate(String s, Boolean state);
        delegate void removeButtonVisibleDelegate(Boolean state);
        delegate void setLocationDelegate(Point pPoint);

        public YoutubeVideo Video
        {
            get;
            set;
        }

        public Boolean Downloaded
        {
            get;
            set;
        }

        public Boolean HasQualities
        {
            get;
            set;
        }

        public Boolean AddedToItunes
        {
            get;
            set;
        }

        public Boolean ConversionEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// When true, OnPaint skips the top separator line; AddFirst and RemoveFirst toggle it.
        /// </summary>
        Boolean isFirst = false;

        /// <summary>
        /// Setting this also moves the row to x 0 at that y, marshalled to the UI thread; Remove
        /// uses the stored value to work out the row's index.
        /// </summary>
        public int DefaultY
        {
            get { return _defaultY; }
            set
            {
                _defaultY = value;
                setLocation(new Point(0, _defaultY));
            }
        }

        int _defaultY = 0;

        /// <summary>
        /// Set by SetError, after which OnPaint draws the title and artist in red; no method here
        /// resets it.
        /// </summary>
        Boolean pError = false;

        /// <summary>
        /// Starts disabled with a loading caption; Video_VideoQualityCollectionSet enables it and
        /// hooks its click once qualities are known.
        /// </summary>
        YoutubeButton labelsButton = new YoutubeButton() { VerticalPadding = 5, Enabled = false, Text = "Loading ...", AutoSize = true };
        /// <summary>
        /// Its caption doubles as the on/off state: conversionButton_Click compares the exact texts
        /// to decide which way to toggle ConversionEnabled.
        /// </summary>
        YoutubeButton conversionButton = new YoutubeButton() { VerticalPadding = 5, Enabled = true, Text = "Conversion enabled", AutoSize = true };

        YoutubeListviewItemRemoveButton removeButton = new YoutubeListviewItemRemoveButton();
        YoutubeListviewItemDownloadButton downloadButton = new YoutubeListviewItemDownloadButton();

        YoutubeProgressbar progBar = new YoutubeProgressbar();

        Label progressLabel = new Label() { Text = "Waiting ...", AutoSize = true };

        /// <summary>
        /// Created for each download in StartDownload and cleared after a successful transfer;
        /// Cancel uses it to abort a transfer still in flight.
        /// </summary>
        WebClient WC = null;
        /// <summary>
        /// Created only when conversion is enabled and a download has succeeded; Cancel stops it if
        /// it is set.
        /// </summary>
        ffmpegConverter Converter = null;

        /// <summary>
        /// Qualities for which Complete has run; if the labels dialog then picks a quality not in
        /// this list, the row is marked as not downloaded so it can be fetched again.
        /// </summary>
        List<YoutubeVideoQuality> downloadedQualities = new List<YoutubeVideoQuality>();

        /// <summary>
        /// Subscribes to the video's quality event at once, so the labels button can be enabled
        /// whenever the list arrives; layout waits for Prepare because it needs the parent's width.
        /// </summary>
        public YoutubeListviewItem(YoutubeVideo pYoutubeVideo)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            Video = pYoutubeVideo;
            Video.VideoQualityCollectionSet += new VideoQualityCollectionSetHandler(Video_VideoQualityCollectionSet);

            Downloaded = false;
            HasQualities = false;
            AddedToItunes = false;
            ConversionEnabled = true;
            Downloading = false;
        }

        /// <summary>
        /// Lays out the 111-pixel row against the parent's width and wires up its children. The
        /// remove button sits at the top-right edge with the download button to its left, and the
        /// labels and conversion buttons start at x 180, past the 180-wide cover. The progress bar
        /// fills the rest of the bottom line.
        /// </summary>
        public void Prepare(int y)
        {
            // Key presses on the labels button are forwarded to the main form's key handler.
            labelsButton.KeyDown += ((frmMain)((YoutubeListview)((YoutubeListviewItemContainer)Parent).Parent).Parent).control_KeyDown;

            Location = new Point(0, y);
            // Remove finds the row's slot by dividing _defaultY by the row height.
            _defaultY = y;
            Size = new Size(Parent.Width, 111);

            Controls.Add(new YoutubeListviewItemImage(Video.Cover, Video.Duration));

            removeButton.Click += removeButton_Click;
            // Wheel events over child buttons are routed to the list view, so scrolling still
            // works while the pointer is over them.
            removeButton.MouseWheel += ((YoutubeListview)((YoutubeListviewItemContainer)Parent).Parent).control_MouseWheel;
            Controls.Add(removeButton);
            removeButton.Location = new Point(this.Width - 10 - removeButton.Width, 11);

            downloadButton.Click += downloadButton_Click;
            downloadButton.Location = new Point(removeButton.Location.X - 10 - downloadButton.Width, 11);
            downloadButton.MouseWheel += ((YoutubeListview)((YoutubeListviewItemContainer)Parent).Parent).control_MouseWheel;
            Controls.Add(downloadButton);

            // The conversion default comes from settings; after that the toggle applies to this
            // row only.
            if (!Properties.Settings.Default.ConvertVideo)
            {
                conversionButton.Text = "Conversion disabled";
                ConversionEnabled = false;
            }

            labelsButton.Location = new Point(180, this.Height - 10 - labelsButton.GetHeight());
            labelsButton.MouseWheel += ((YoutubeListview)((YoutubeListviewItemContainer)Parent).Parent).control_MouseWheel;
            Controls.Add(labelsButton);

            conversionButton.Click += conversionButton_Click;
            // Example: if the labels button is 120 wide, the conversion button starts at 180 + 120
            // + 10 = 310.
            conversionButton.Location = new Point(180 + labelsButton.Width + 10, this.Height - 10 - conversionButton.GetHeight());
            conversionButton.MouseWheel += ((YoutubeListview)((YoutubeListviewItemContainer)Parent).Parent).control_MouseWheel;
            Controls.Add(conversionButton);

            progBar.Location = new Point(conversionButton.Location.X + conversionButton.Width + 10, this.Height - 10 - conversionButton.GetHeight());
            // The bar stretches to 10 pixels short of the right edge, so on a 700-wide row with
            // the bar at x 450 it is 240 wide.
            progBar.Size = new Size(this.Width - progBar.Location.X - 10, conversionButton.GetHeight());
            Controls.Add(progBar);

            Controls.Add(progressLabel);
            // Right-aligned 10 pixels from the edge and 5 pixels above the bar; UpdateLabel
            // re-aligns it whenever the text changes width.
            progressLabel.Left = this.Width - 10 - progressLabel.Width;
            progressLabel.Top = progBar.Location.Y - progressLabel.Height - 5;

            setContextMenu();
        }

        /// <summary>
        /// Builds a one-item context menu that copies the video link to the clipboard, and forwards
        /// the menu's key presses to the main form as well.
        /// </summary>
        private void setContextMenu()
        {
            ContextMenuStrip cm = new ContextMenuStrip();

            ToolStripMenuItem copyURLItem = new ToolStripMenuItem("Copy URL");
            copyURLItem.Click += new EventHandler(copyURLItem_Click);
            cm.Items.Add(copyURLItem);

            cm.KeyDown += ((frmMain)((YoutubeListview)((YoutubeListviewItemContainer)Parent).Parent).Parent).control_KeyDown;
            ContextMenuStrip = cm;
        }

        /// <summary>
        /// Toggles based on the current caption; any other text leaves the state alone. Once the
        /// caption changes, progBarUpdate moves the progress bar to sit after the conversion
        /// button's new width.
        /// </summary>
        private void conversionButton_Click(object sender, EventArgs e)
        {
            if (conversionButton.Text == "Conversion enabled")
            {
                conversionButton.Text = "Conversion disabled";
                ConversionEnabled = false;
                progBarUpdate();
            }
            else if (conversionButton.Text == "Conversion disabled")
            {
                conversionButton.Text = "Conversion enabled";
                ConversionEnabled = true;
                progBarUpdate();
            }
        }

        private void copyURLItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(Video.Link);
        }

        /// <summary>
        /// Marks the row as failed: the download button switches to restart mode, the labels button
        /// is disabled with a Failed caption, the bottom line is laid out again, and msg replaces
        /// the status text.
        /// </summary>
        public void SetError(String msg)
        {
            pError = true;

            downloadButton.Mode = DownloadMode.Restarting;
            labelsButtonUpdate("Failed", false);
            conversionButtonUpdate();
            progBarUpdate();
            UpdateLabel(msg);
            Invalidate();
        }

        /// <summary>
        /// Cancel acts only while downloading, so removing an idle row simply removes it.
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e)
        {
            Cancel("Download removed");
            Remove();
        }

        /// <summary>
        /// Dispatches on the download button's mode: Downloading cancels, Restarting re-adds the
        /// same link as a fresh item, and any other mode starts a download.
        /// </summary>
        private void downloadButton_Click(object sender, EventArgs e)
        {
            if (downloadButton.Mode == DownloadMode.Downloading)
            {
                Cancel("Download canceled");
            }
            else if (downloadButton.Mode == DownloadMode.Restarting)
            {
                // Parent is read into a local before Remove, and the main form is then reached
                // through that local rather than through this row.
                YoutubeListviewItemContainer container = (YoutubeListviewItemContainer)Parent;
                Remove();
                ((frmMain)((YoutubeListview)container.Parent).Parent).AddNow(Video.Link);
            }
            else
            {
                Download();
            }
        }

        /// <summary>
        /// Takes the row index as the stored y divided by the row height: a row at y 222 with
        /// height 111 is index 2, which the list view removes.
        /// </summary>
        public void Remove()
        {
            ((YoutubeListview)((YoutubeListviewItemContainer)Parent).Parent).Remove(_defaultY / (this.Height));
        }

        /// <summary>
        /// The helpers check InvokeRequired, so the caption and layout changes work whichever
        /// thread raises the event. The click handler is attached here, so the dialog can only open
        /// once qualities exist; HasQualities is set last and gates Download.
        /// </summary>
        private void Video_VideoQualityCollectionSet()
        {
            labelsButtonUpdate("Meta Info / Quality", true);
            labelsButton.Enabled = true;
            labelsButton.Click += labelsButton_Click;
            conversionButtonUpdate();
            progBarUpdate();
            HasQualities = true;
        }

        /// <summary>
        /// Shows the labels dialog modally, and a null result means nothing changed. A returned
        /// video replaces the current one. If the row was already downloaded and the new quality is
        /// not among those downloaded before, the flags and progress reset so Download will accept
        /// it again.
        /// </summary>
        private void labelsButton_Click(Object Sender, EventArgs e)
        {
            frmLabels fL = new frmLabels();
            YoutubeVideo retVideo = fL.ShowDialog(this, Video);

            if (retVideo != null)
            {
                Video = retVideo;

                if (Downloaded)
                {
                    if (!downloadedQualities.Contains(Video.VideoQuality))
                    {
                        Downloaded = false;
                        AddedToItunes = false;
                        UpdateProgressBarValue(0);
                        UpdateLabel("Waiting ...");
                    }
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// Paints a grey gradient from lighter to darker, a top separator unless this is the first
        /// row, and then the title and artist in the strip between the cover and the top-right
        /// buttons.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            using LinearGradientBrush lgb = new LinearGradientBrush(ClientRectangle, Color.FromArgb(250, 250, 250), Color.FromArgb(220, 220, 220), 90);
            e.Graphics.FillRectangle(lgb, ClientRectangle);

            if (!isFirst)
            {
                using Pen p = new Pen(Color.FromArgb(170, 170, 170));
                e.Graphics.DrawLine(p, new Point(0, 0), new Point(this.Width - 1, 0));
            }

            using Font titleFont = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            using Font artistFont = new Font(Font.FontFamily, 10f);

            using SolidBrush regularBrush = new SolidBrush(Color.FromArgb(100, 100, 100));
            using SolidBrush errorBrush = new SolidBrush(Color.FromArgb(200, 0, 0));

            // The measuring width is the row width minus the 180-pixel cover area, both top
            // buttons and 30 pixels of gaps; the title may wrap to two lines, while the artist
            // gets one.
            SizeF titleString = e.Graphics.MeasureString(Video.Title, titleFont, new SizeF(this.Width - 180 - removeButton.Width - downloadButton.Width - 30, 2 * titleFont.Height));
            SizeF artistString = e.Graphics.MeasureString("By: " + Video.Artist, artistFont, new Size(this.Width - 180 - removeButton.Width - downloadButton.Width - 30, artistFont.Height));

            e.Graphics.DrawString(Video.Title, titleFont, (pError ? errorBrush : regularBrush), new RectangleF(new PointF(180, 11), new SizeF(titleString.Width, titleString.Height)));
            // The artist line starts 3 pixels below the measured title height, so a wrapped title
            // pushes it down.
            e.Graphics.DrawString("By: " + Video.Artist, artistFont, (pError ? errorBrush : regularBrush), new RectangleF(new PointF(180, 11 + titleString.Height + 3), new SizeF(artistString.Width, artistString.Height)));
        }

        /// <summary>
        /// Only clears the separator flag and repaints.
        /// </summary>
        public void RemoveFirst()
        {
            isFirst = false;
            Invalidate();
        }

        public void AddFirst()
        {
            isFirst = true;
            Invalidate();
        }

        /// <summary>
        /// Like the other helpers below, it re-invokes itself on the control's thread when called
        /// from another thread, then applies the change directly.
        /// </summary>
        private void setLocation(Point pPoint)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new setLocationDelegate(this.setLocation), new object[] { pPoint });
                return;
            }

            this.Location = pPoint;
        }

        private void removeButtonVisible(Boolean state)
        {
            if (removeButton.InvokeRequired)
            {
                removeButton.Invoke(new removeButtonVisibleDelegate(this.removeButtonVisible), new object[] { state });
                return;
            }

            removeButton.Visible = state;
        }

        private void downloadButtonVisible(Boolean state)
        {
            if (downloadButton.InvokeRequired)
            {
                downloadButton.Invoke(new downloadButtonVisibleDelegate(this.downloadButtonVisible), new object[] { state });
                return;
            }

            downloadButton.Visible = state;
        }

        private void labelsButtonEnabled(Boolean state)
        {
            if (labelsButton.InvokeRequired)
            {
                labelsButton.Invoke(new labelsButtonEnabledDelegate(this.labelsButtonEnabled), new object[] { state });
                return;
            }

            labelsButton.Enabled = state;
        }

        private void conversionButtonEnabled(Boolean state)
        {
            if (conversionButton.InvokeRequired)
            {
                conversionButton.Invoke(new conversionButtonEnabledDelegate(this.conversionButtonEnabled), new object[] { state });
                return;
            }

            conversionButton.Enabled = state;
        }

        /// <summary>
        /// Gives the conversion button the taller of the two bottom buttons' heights, keeps it 10
        /// pixels right of the labels button, and bottom-aligns it 10 pixels above the row edge.
        /// </summary>
        private void conversionButtonUpdate()
        {
            if (conversionButton.InvokeRequired)
            {
                conversionButton.Invoke(new Action(this.conversionButtonUpdate));
                return;
            }

            int maxHeight = Math.Max(labelsButton.Height, conversionButton.Height);
            conversionButton.Size = new Size(conversionButton.Width, maxHeight);
            conversionButton.Location = new Point(180 + labelsButton.Width + 10, this.Height - 10 - maxHeight);
        }

        /// <summary>
        /// Re-anchors the progress bar to the right of the conversion button using the taller
        /// button height, so a caption change on either button keeps the bottom line aligned.
        /// </summary>
        private void progBarUpdate()
        {
            if (progBar.InvokeRequired)
            {
                progBar.Invoke(new Action(this.progBarUpdate));
                return;
            }

            int maxHeight = Math.Max(labelsButton.GetHeight(), conversionButton.GetHeight());
            progBar.Location = new Point(conversionButton.Location.X + conversionButton.Width + 10, this.Height - 10 - maxHeight);
            progBar.Size = new Size(this.Width - progBar.Location.X - 10, maxHeight);
        }

        private void labelsButtonUpdate(String s, Boolean state)
        {
            if (labelsButton.InvokeRequired)
            {
                labelsButtonUpdateDelegate d = new labelsButtonUpdateDelegate(this.labelsButtonUpdate);
                labelsButton.Invoke(d, new object[] { s, state });
                return;
            }

            labelsButton.Text = s;
            labelsButton.Enabled = state;
        }

        public void UpdateProgressBar(DownloadProgressChangedEventArgs e)
        {
            if (progBar.InvokeRequired)
            {
                UpdateProgressBarDelegate d = new UpdateProgressBarDelegate(this.UpdateProgressBar);
                progBar.Invoke(d, new object[] { e });
                return;
            }

            progBar.Value = e.ProgressPercentage;
        }

        public void UpdateProgressBarValue(int val)
        {
            if (progBar.InvokeRequired)
            {
                progBar.Invoke(new UpdateProgressBarValueDelegate(this.UpdateProgressBarValue), new object[] { val });
                return;
            }

            progBar.Value = val;
        }

        /// <summary>
        /// Re-aligns the label after each change so its right edge stays 10 pixels from the row
        /// edge.
        /// </summary>
        public void UpdateLabel(String s)
        {
            if (progressLabel.InvokeRequired)
            {
                UpdateLabelStringDelegate d = new UpdateLabelStringDelegate(this.UpdateLabel);
                progressLabel.Invoke(d, new object[] { s });
                return;
            }

            progressLabel.Text = s;
            progressLabel.Left = this.Width - 10 - progressLabel.Width;
        }

        /// <summary>
        /// True from the start of Download until completion, failure or Cancel; Cancel does nothing
        /// unless it is set.
        /// </summary>
        public Boolean Downloading
        {
            get;
            set;
        }

        /// <summary>
        /// Set by Cancel so the completion handler can tell a cancelled transfer's error from a
        /// real failure.
        /// </summary>
        public Boolean Canceled
        {
            get;
            set;
        }

        /// <summary>
        /// Acts only while Downloading. It first resets the flags and buttons and raises
        /// DownloadCompleted with failure, and only then aborts the web client and the converter;
        /// the asynchronous completion arrives later and finds Canceled set.
        /// </summary>
        public void Cancel(String reason)
        {
            if (Downloading)
            {
                try
                {
                    Canceled = true;
                    Downloaded = false;
                    Downloading = false;
                    removeButtonVisible(true);
                    downloadButtonVisible(true);
                    downloadButton.Mode = DownloadMode.Waiting;
                    labelsButtonEnabled(true);
                    conversionButtonEnabled(true);
                    RaiseCompleted(false);
                    UpdateLabel(reason);
                    UpdateProgressBarValue(0);
                    if (WC != null) WC.CancelAsync();
                    if (Converter != null) Converter.Cancel();
                    // Deletes the partly written video file; any exception in these steps is
                    // swallowed. A file the web client still holds is deleted once it lets go.
                    if (File.Exists(Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename)) File.Delete(Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename);
                }
                catch { }
            }
        }

        /// <summary>
        /// Raised with false on cancel, refusal or failure, and with true from Complete.
        /// </summary>
        public event DownloadCompletedHandler DownloadCompleted;

        private void RaiseCompleted(Boolean success)
        {
            if (DownloadCompleted != null)
            {
                DownloadCompleted(new DownloadCompletedEventArgs(this, success));
            }
        }

        /// <summary>
        /// Runs only when qualities are known and nothing is downloaded yet; otherwise it reports
        /// failure at once. If the file already exists, the duplicate setting decides: overwrite
        /// deletes it, cancel stops with a message, and any other value picks a numbered name.
        /// </summary>
        public void Download()
        {
            if (HasQualities && !Downloaded)
            {
                Canceled = false;
                Downloading = true;

                    if (File.Exists(Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename))
                    {
                        switch ((DuplicateMode)Properties.Settings.Default.DuplicateMode)
                        {
                            case DuplicateMode.Overwrite:
                                File.Delete(Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename);
                                break;
                            case DuplicateMode.Cancel:
                                // Not through Cancel, which would delete the existing file.
                                Downloading = false;
                                RaiseCompleted(false);
                                UpdateLabel("Video file already exists !");
                                return;
                            default:
                                // Each try starts from the saved plain name, so suffixes never
                                // stack: the names tried are name_1, then name_2, never name_1_2.
                                Int32 Number = 1;
                                String plainFilename = Video.VideoFilenamePlain;
                                while (File.Exists(Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename))
                                {
                                    Video.VideoFilenamePlain = plainFilename + "_" + Number.ToString();
                                    Number++;
                                }
                                break;
                        }
                    }

                    // The labels and conversion buttons are locked here, so quality and conversion
                    // choices cannot change mid-download.
                    UpdateLabel("Downloading ...");
                    labelsButtonEnabled(false);
                    conversionButtonEnabled(false);
                    downloadButton.Mode = DownloadMode.Downloading;

                    StartDownload();
            }
            else
            {
                RaiseCompleted(false);
            }
        }

        /// <summary>
        /// Starts an asynchronous download of the selected quality's URL into the save folder, with
        /// no proxy. A synchronous error during setup becomes a cancel, which takes effect because
        /// Downloading is already true.
        /// </summary>
        private void StartDownload()
        {
            try
            {
                WC = new WebClient();
                WC.Proxy = null;
                WC.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WC_DownloadProgressChanged);
                WC.DownloadFileCompleted += new AsyncCompletedEventHandler(WC_DownloadFileCompleted);
                WC.DownloadFileAsync(new Uri(Video.VideoQuality.URL), Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename);
            }
            catch
            {
                Cancel("Failed to download");
            }
        }

        /// <summary>
        /// Shows the percentage followed by received and total sizes, for example 42%
        /// (received/total).
        /// </summary>
        private void WC_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            UpdateProgressBar(e);
            UpdateLabel(e.ProgressPercentage + "% (" + Functions.sizeToString(e.BytesReceived) + "/" + Functions.sizeToString(e.TotalBytesToReceive) + ")");
        }

        /// <summary>
        /// Tells three outcomes apart: an error, whether genuine or from a cancel; a cancelled
        /// completion; and success, which continues into conversion or goes straight to Complete.
        /// </summary>
        private void WC_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The client is done on every path, failed and cancelled ones included.
            ((WebClient)sender).Dispose();
            if (e.Error != null)
            {
                if (!Canceled)
                {
                    UpdateLabel("Downloading failed !");
                    // Downloaded is set true even on failure; Download then refuses this item
                    // until the quality is changed, which the labels button allows again.
                    Downloaded = true;
                    Downloading = false;
                    downloadButton.Mode = DownloadMode.Waiting;
                    labelsButtonEnabled(true);
                    conversionButtonEnabled(true);
                    removeButtonVisible(true);
                    downloadButtonVisible(true);
                    RaiseCompleted(false);
                }
                else
                {
                    // The cancelled client has only now let go of its partly written file.
                    try { File.Delete(Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename); } catch { }
                }
            }
            else
            {
                if (!e.Cancelled)
                {
                    UpdateProgressBarValue(100);
                    // The field is cleared so that a Cancel during conversion does not touch the
                    // disposed client.
                    WC.Dispose();
                    WC = null;

                    // While converting, the remove and download buttons stay hidden until Complete
                    // or a conversion error brings them back through Cancel.
                    if (ConversionEnabled)
                    {
                        removeButtonVisible(false);
                        downloadButtonVisible(false);
                        UpdateLabel("Converting ...");

                        // The converter receives this row, and its status events carry the row
                        // back to Converter_StatusChanged.
                        Converter = new ffmpegConverter(this);
                        Converter.ProgressChanged += Converter_ProgressChanged;
                        Converter.StatusChanged += Converter_StatusChanged;
                        Converter.Convert();
                    }
                    else
                    {
                        Complete();
                    }
                }
                else
                {
                    UpdateLabel("Download canceled !");
                    Downloaded = true;
                    Downloading = false;
                    downloadButton.Mode = DownloadMode.Waiting;
                    removeButtonVisible(true);
                    downloadButtonVisible(true);
                    RaiseCompleted(false);
                }
            }
        }

        /// <summary>
        /// Records the quality as downloaded, then uses TagLib to write the title, artist, album, a
        /// fixed comment and the cover image as tags. These go into the converted audio file when
        /// conversion is on, or into the video file only when its container is MP4. Both branches
        /// then restore the buttons and raise DownloadCompleted with success.
        /// </summary>
        private void Complete()
        {
            downloadedQualities.Add(Video.VideoQuality);

            if (ConversionEnabled)
            {
                TagLib.File file = TagLib.File.Create(Properties.Settings.Default.SavePath + @"\" + Video.AudioFilename);
                file.Tag.Title = Video.Title;
                file.Tag.Performers = new String[] { Video.Artist };
                file.Tag.AlbumArtists = new String[] { Video.Artist };
                file.Tag.Album = Video.Album;
                file.Tag.Comment = "Jamie's Youtube Downloader";
                Byte[] imgData = Functions.imageLinkToByteArray(Video.CoverLink);
                file.Tag.Pictures = new IPicture[] { new TagLib.Picture(new TagLib.ByteVector(imgData, imgData.Length)) };
                file.Save();

                UpdateLabel("Completed !");
                labelsButtonEnabled(true);
                conversionButtonEnabled(true);
                Downloaded = true;
                Downloading = false;
                removeButtonVisible(true);
                downloadButton.Mode = DownloadMode.Waiting;
                downloadButtonVisible(true);
                RaiseCompleted(true);
            }
            else
            {
                if (Video.VideoQuality.DefaultContainer == "MP4")
                {
                    TagLib.File file = TagLib.File.Create(Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename);
                    file.Tag.Title = Video.Title;
                    file.Tag.Performers = new String[] { Video.Artist };
                    file.Tag.AlbumArtists = new String[] { Video.Artist };
                    file.Tag.Album = Video.Album;
                    file.Tag.Comment = "Jamie's Youtube Downloader";
                    Byte[] imgData = Functions.imageLinkToByteArray(Video.CoverLink);
                    file.Tag.Pictures = new IPicture[] { new TagLib.Picture(new TagLib.ByteVector(imgData, imgData.Length)) };
                    file.Save();
                }

                UpdateLabel("Completed !");
                labelsButtonEnabled(true);
                conversionButtonEnabled(true);
                Downloaded = true;
                Downloading = false;
                removeButtonVisible(true);
                downloadButton.Mode = DownloadMode.Waiting;
                downloadButtonVisible(true);
                RaiseCompleted(true);
            }
        }

        /// <summary>
        /// An error cancels, using the sender cast to a string as the reason; an unknown conversion
        /// only resets the label. Any other status counts as finished: the source video is deleted
        /// if the settings ask for it, and the row completes.
        /// </summary>
        private void Converter_StatusChanged(object sender, ffmpegStatusChangedEventArgs e)
        {
            if (e.IsError)
            {
                Cancel((String)sender);
            }
            else if (e.IsUnknownConversion)
            {
                UpdateLabel("Converting ...");
            }
            else
            {
                e.Item.UpdateProgressBarValue(100);

                try 
                {
                    if (Properties.Settings.Default.DeleteVideoFiles)
                    {
                        File.Delete(Properties.Settings.Default.SavePath + @"\" + Video.VideoFilename);
                    }
                }
                catch { }

                Complete();
            }
        }

        /// <summary>
        /// Percentages outside 0 to 100 are ignored, so an out-of-range reading never reaches the
        /// bar or the label.
        /// </summary>
        private void Converter_ProgressChanged(object sender, ffmpegProgressChangedEventArgs e)
        {
            if (e.Percentage <= 100 && e.Percentage >= 0)
            {
                UpdateLabel("Conversion ... (" + e.Percentage.ToString() + "%)");
                UpdateProgressBarValue(e.Percentage);
            }
        }
    }
}
