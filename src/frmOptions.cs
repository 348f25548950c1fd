/*
 * Loads the stored application settings into the options dialog's controls when the form loads,
 * and writes them back and saves them when OK is pressed with a valid save folder. The audio
 * format choices come from the AudioFormats enum, while the duplicate, video format and quality
 * choices are fixed item lists, each selected by matching the stored byte value. Each list item
 * carries its enum value, which the OK handler casts back to a byte for storage. A background
 * thread runs the update check and hands the button's restored state back to the UI thread.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Fenvivan
{
    public partial class frmOptions : Form
    {
        public frmOptions()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens on the user's Music folder rather than on the current save path,
            // and the text box changes only when the user confirms a folder.
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.Description = "Choose a folder where you want your music to download to.";
            f.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            f.ShowNewFolderButton = true;

            if (f.ShowDialog() == DialogResult.OK)
            {
                this.txtSavePath.Text = f.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only paths are rejected here before the existence check, so they
            // get the "enter a path" message rather than the "valid path" one.
            if (this.txtSavePath.Text.Trim() == String.Empty)
            {
                MessageBox.Show("Please enter a path to save your music to !", "Information Missing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!Directory.Exists(this.txtSavePath.Text))
            {
                MessageBox.Show("Please enter a valid path to save your music to !", "Information Missing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Each list item holds its value as an object, so it is unboxed to the enum and then
            // narrowed to the byte stored in settings; the Load handler reverses this by comparing
            // or casting that byte.
            Properties.Settings.Default.AudioFormat = (byte)(AudioFormats)this.cbAudioFormat.SelectedItem.Item;
            Properties.Settings.Default.SavePath = this.txtSavePath.Text;
            Properties.Settings.Default.MaximumSimultaneousDownloads = this.nudMaximumSimultaneousDownloads.Value;
            Properties.Settings.Default.ConvertVideo = this.cbConvertVideo.Checked;
            Properties.Settings.Default.DeleteVideoFiles = this.cbDeleteVideoFiles.Checked;
            Properties.Settings.Default.OpenInExplorer = this.cbOpenInExplorer.Checked;
            Properties.Settings.Default.AddToiTunes = this.cbAddToiTunes.Checked;
            Properties.Settings.Default.iTunesNewPlaylist = this.cbiTunesNewPlaylist.Checked;
            Properties.Settings.Default.ParseArtistAndTitle = this.cbParseArtistAndTitle.Checked;
            Properties.Settings.Default.CheckForUpdates = this.cbCheckForUpdates.Checked;
            Properties.Settings.Default.DuplicateMode = (byte)(DuplicateMode)this.cbDuplicates.SelectedItem.Item;
            Properties.Settings.Default.VideoFormat = (byte)(VideoFormats)this.cbVideoFormat.SelectedItem.Item;
            Properties.Settings.Default.Quality = (byte)(Qualities)this.cbQuality.SelectedItem.Item;
            Properties.Settings.Default.ThreeD = this.cb3D.Checked;

            // Nothing reaches the persisted settings file until this call, so returning early on a
            // bad path leaves all stored values unchanged.
            Properties.Settings.Default.Save();

            // Setting DialogResult closes a modally shown form and reports OK to the caller; it
            // only happens after a successful save.
            this.DialogResult = DialogResult.OK;
        }

        private void frmOptions_Load(object sender, EventArgs e)
        {
            this.txtSavePath.Text = Properties.Settings.Default.SavePath;
            this.nudMaximumSimultaneousDownloads.Value = Properties.Settings.Default.MaximumSimultaneousDownloads;

            YoutubeListboxItem current;
            // Items are added in enum declaration order, and one is selected only when its numeric
            // value equals the stored byte; if none matches, no audio item is selected here.
            foreach (AudioFormats format in Enum.GetValues(typeof(AudioFormats)).Cast<AudioFormats>())
            {
                current = new YoutubeListboxItem(format.ToString(), format);

                this.cbAudioFormat.Add(current);
                if ((int)format == Properties.Settings.Default.AudioFormat)
                    this.cbAudioFormat.SelectedItem = current;
            }

            this.cbConvertVideo.Checked = Properties.Settings.Default.ConvertVideo;
            this.cbDeleteVideoFiles.Checked = Properties.Settings.Default.DeleteVideoFiles;
            this.cbOpenInExplorer.Checked = Properties.Settings.Default.OpenInExplorer;
            this.cbAddToiTunes.Checked = Properties.Settings.Default.AddToiTunes;
            // Mirrors the CheckedChanged handler so the playlist box starts enabled or disabled to
            // match the loaded iTunes setting.
            this.cbiTunesNewPlaylist.Enabled = Properties.Settings.Default.AddToiTunes;
            this.cbiTunesNewPlaylist.Checked = Properties.Settings.Default.iTunesNewPlaylist;
            this.cbParseArtistAndTitle.Checked = Properties.Settings.Default.ParseArtistAndTitle;
            this.cbCheckForUpdates.Checked = Properties.Settings.Default.CheckForUpdates;

            YoutubeListboxItem keepBoth = new YoutubeListboxItem("Keep both files", DuplicateMode.KeepBoth);
            YoutubeListboxItem overwrite = new YoutubeListboxItem("Overwrite duplicate", DuplicateMode.Overwrite);
            YoutubeListboxItem cancel = new YoutubeListboxItem("Cancel download", DuplicateMode.Cancel);

            this.cbDuplicates.Add(keepBoth);
            this.cbDuplicates.Add(overwrite);
            this.cbDuplicates.Add(cancel);

            // An unknown stored value falls through to the default branch, so for example a byte
            // matching no DuplicateMode case selects "Keep both files".
            switch ((DuplicateMode)Properties.Settings.Default.DuplicateMode)
            {
                case DuplicateMode.Overwrite:
                    this.cbDuplicates.SelectedItem = overwrite;
                    break;
                case DuplicateMode.Cancel:
                    this.cbDuplicates.SelectedItem = cancel;
                    break;
                default:
                    this.cbDuplicates.SelectedItem = keepBoth;
                    break;
            }

            YoutubeListboxItem mp4 = new YoutubeListboxItem("MP4", VideoFormats.MP4);
            YoutubeListboxItem flv = new YoutubeListboxItem("FLV", VideoFormats.FLV);
            YoutubeListboxItem webm = new YoutubeListboxItem("WebM", VideoFormats.WebM);
            YoutubeListboxItem threeGp = new YoutubeListboxItem("3GP", VideoFormats.ThreeGP);

            this.cbVideoFormat.Add(mp4);
            this.cbVideoFormat.Add(flv);
            this.cbVideoFormat.Add(webm);
            this.cbVideoFormat.Add(threeGp);

            // MP4 is the fallback, so a stored value outside FLV, WebM and ThreeGP, including MP4
            // itself, selects the MP4 item.
            switch ((VideoFormats)Properties.Settings.Default.VideoFormat)
            {
                case VideoFormats.FLV:
                    this.cbVideoFormat.SelectedItem = flv;
                    break;
                case VideoFormats.WebM:
                    this.cbVideoFormat.SelectedItem = webm;
                    break;
                case VideoFormats.ThreeGP:
                    this.cbVideoFormat.SelectedItem = threeGp;
                    break;
                default:
                    this.cbVideoFormat.SelectedItem = mp4;
                    break;
            }

            YoutubeListboxItem qualityThousandEighty = new YoutubeListboxItem("1080p (HD)", Qualities.ThousandEighty);
            YoutubeListboxItem qualitySevenHundredTwenty = new YoutubeListboxItem("720p (HD)", Qualities.SevenHundredTwenty);
            YoutubeListboxItem qualityFourHundredEighty = new YoutubeListboxItem("480p", Qualities.FourHundredEighty);
            YoutubeListboxItem qualityThreeHundredSixty = new YoutubeListboxItem("360p", Qualities.ThreeHundredSixty);

            this.cbQuality.Add(qualityThousandEighty);
            this.cbQuality.Add(qualitySevenHundredTwenty);
            this.cbQuality.Add(qualityFourHundredEighty);
            this.cbQuality.Add(qualityThreeHundredSixty);

            // The fallback here is 720p rather than the first listed item: a stored value matching
            // none of 1080p, 480p or 360p selects "720p (HD)".
            switch ((Qualities)Properties.Settings.Default.Quality)
            {
                case Qualities.ThousandEighty:
                    this.cbQuality.SelectedItem = qualityThousandEighty;
                    break;
                case Qualities.FourHundredEighty:
                    this.cbQuality.SelectedItem = qualityFourHundredEighty;
                    break;
                case Qualities.ThreeHundredSixty:
                    this.cbQuality.SelectedItem = qualityThreeHundredSixty;
                    break;
                default:
                    this.cbQuality.SelectedItem = qualitySevenHundredTwenty;
                    break;
            }

            this.cb3D.Checked = Properties.Settings.Default.ThreeD;
        }

        private void cbAddToiTunes_CheckedChanged(object sender, EventArgs e)
        {
            this.cbiTunesNewPlaylist.Enabled = this.cbAddToiTunes.Checked;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnCheckNow_Click(object sender, EventArgs e)
        {
            // The button stays disabled until the worker thread resets it, which keeps a second
            // check from starting while one is running.
            this.btnCheckNow.Enabled = false;
            this.btnCheckNow.Text = "Checking ...";
            Thread t = new Thread(new ThreadStart(this.checkUpdatesThread));
            // As a background thread it does not keep the process alive if the application exits
            // during the check.
            t.IsBackground = true;
            t.Start();
        }

        private void checkUpdatesThread()
        {
            Updater u = new Updater();
            // Runs on the worker thread, so the prompt is shown from there and the shell opens the
            // download page only after a Yes answer.
            if (u.Check())
                if (MessageBox.Show("There is an update available.\r\nWould you like to navigate to the download page now ?", "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    Functions.OpenWithShell("http://downloads.example/");

            // Resetting the button goes through the marshalling helper because this method is not
            // on the UI thread.
            this.btnCheckNowText("Check Now", true);
        }

        private delegate void btnCheckNowTextDelegate(string s, bool state);
        /// <summary>
        /// When called off the UI thread, it re-invokes itself on the control's thread with the
        /// same arguments and returns; the second call finds InvokeRequired false and sets the text
        /// and enabled state directly.
        /// </summary>
        private void btnCheckNowText(string s, bool state)
        {
            if (this.btnCheckNow.InvokeRequired)
            {
                this.btnCheckNow.Invoke(new btnCheckNowTextDelegate(this.btnCheckNowText), new object[] { s, state });
                return;
            }

            this.btnCheckNow.Text = s;
            this.btnCheckNow.Enabled = state;
        }
    }
}
