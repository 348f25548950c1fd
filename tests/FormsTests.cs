/*
 * Drives the options and labels dialogs through their private controls and click handlers, then
 * checks what reaches the stored settings or the edited video. Every test works on
 * Properties.Settings.Default, which Dispose resets after each test so a saved path or format
 * cannot carry into the next one. The labels tests do their work inside the Shown event, because
 * ShowDialog blocks until the dialog closes. The dialog's return value then tells whether OK or
 * Cancel ended it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Fenvivan.Tests
{
    public class FormsTests : System.IDisposable
    {
        public void Dispose()
        {
            // Reset puts the settings back to their defaults. Without it, the path saved by the OK
            // test would break the refusal test's read-back of SavePath.
            Properties.Settings.Default.Reset();
        }

        /// <summary>
        /// A video with a cover and these qualities, the first one chosen.
        /// </summary>
        static YoutubeVideo VideoWith(params YoutubeVideoQuality[] qualities)
        {
            // VideoQuality takes qualities[0], so callers list first the quality the dialog should
            // start on. An empty argument list fails at that index.
            YoutubeVideo video = new YoutubeVideo("abcDEF12_-z", "http://youtube.com/watch?v=abcDEF12_-z", "Title", "Artist", "Album", 5);
            video.Cover = new Bitmap(480, 360);
            video.VideoQualityCollection = new List<YoutubeVideoQuality>(qualities);
            video.VideoQuality = qualities[0];
            return video;
        }

        [Fact]
        public void Options_OK_saves_the_settings()
        {
            // A new random folder under temp, created here so the path exists when OK checks it.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            using (frmOptions options = new frmOptions())
            {
                options.Show();
                Ui.Field<YoutubeTextbox>(options, "txtSavePath").Text = folder;
                YoutubeCheckbox convert = Ui.Field<YoutubeCheckbox>(options, "cbConvertVideo");
                Ui.Settle(300);
                bool repainted = false;
                // The repaint flag is attached just before unchecking. Waiting for it makes sure
                // the change has gone through before OK reads the checkbox.
                convert.Paint += (s, e) => repainted = true;
                convert.Checked = false;
                Ui.WaitFor(() => repainted, 5);
                YoutubeListbox audio = Ui.Field<YoutubeListbox>(options, "cbAudioFormat");
                // The list's private itemList holds entries whose Item is an AudioFormats value;
                // the MP3 entry is selected by comparing that value.
                audio.SelectedItem = Ui.Field<List<YoutubeListboxItem>>(audio, "itemList").First(i => (AudioFormats)i.Item == AudioFormats.MP3);
                Ui.Field<YoutubeNumericUpDown>(options, "nudMaximumSimultaneousDownloads").Value = 1;

                Ui.Click(options, "btnOK_Click");

                Assert.Equal(DialogResult.OK, options.DialogResult);
            }

            // Reload drops the in-memory values and reads the stored ones, so the asserts below
            // see only what OK actually persisted.
            Properties.Settings.Default.Reload();
            Assert.Equal(folder, Properties.Settings.Default.SavePath);
            Assert.False(Properties.Settings.Default.ConvertVideo);
            // AudioFormat is stored as a byte, hence the cast of the enum value.
            Assert.Equal((byte)AudioFormats.MP3, Properties.Settings.Default.AudioFormat);
            Assert.Equal(1, Properties.Settings.Default.MaximumSimultaneousDownloads);
        }

        [Fact]
        public void Options_OK_refuses_an_empty_or_missing_save_path()
        {
            using (frmOptions options = new frmOptions())
            {
                options.Show();
                YoutubeTextbox path = Ui.Field<YoutubeTextbox>(options, "txtSavePath");
                // One blank path and one temp path that was never created. Both must leave
                // DialogResult at None, so the dialog stays open.
                foreach (string refused in new[] { " ", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) })
                {
                    path.Text = refused;
                    Ui.Answer("Information Missing", "OK");
                    Ui.Click(options, "btnOK_Click");
                    Assert.Equal(DialogResult.None, options.DialogResult);
                }
            }

            Properties.Settings.Default.Reload();
            // After Reload SavePath still equals the reset value, so neither refused path was
            // stored.
            Assert.Equal(string.Empty, Properties.Settings.Default.SavePath);
        }

        [Fact]
        public void Labels_dialog_returns_the_edited_video_with_the_chosen_quality()
        {
            // Index 0 (itag 43, 360p) is the starting quality, so choosing index 1 (itag 22, 720p)
            // is a visible change.
            YoutubeVideo video = VideoWith(
                new YoutubeVideoQuality { itag = 43, DefaultContainer = "WebM", VideoResolution = "360p", AudioBitrate = "128", Size = 1000 },
                new YoutubeVideoQuality { itag = 22, DefaultContainer = "MP4", VideoResolution = "720p", AudioBitrate = "192", Size = 2000 });

            using (frmLabels labels = new frmLabels())
            {
                labels.Shown += (s, e) =>
                {
                    Ui.Field<YoutubeTextbox>(labels, "txtAlbum").Text = "Other album";
                    ListView list = Ui.Field<ListView>(labels, "lvQualities");
                    // With no row selected, OK must not close the dialog, and Visible stays true.
                    // Selecting row 1 lets the second OK close it.
                    list.SelectedItems.Clear();
                    Ui.Click(labels, "btnOK_Click");
                    Assert.True(labels.Visible);
                    list.Items[1].Selected = true;
                    Ui.Click(labels, "btnOK_Click");
                };

                // OK returns the very object it was given, edited in place rather than copied.
                Assert.Same(video, labels.ShowDialog(null, video));
            }

            // Both the chosen quality at index 1 and the new album were written back to the passed
            // video.
            Assert.Same(video.VideoQualityCollection[1], video.VideoQuality);
            Assert.Equal("Other album", video.Album);
        }
    
        [Fact]
        public void Labels_dialog_keeps_asking_for_a_title_and_its_cancel_leaves_the_video()
        {
            // Here index 0 is the starting quality. The handler selects index 1 but the dialog
            // ends with Cancel, so index 0 must remain.
            YoutubeVideo video = VideoWith(
                new YoutubeVideoQuality { itag = 22, DefaultContainer = "MP4", VideoResolution = "720p" },
                new YoutubeVideoQuality { itag = 43, DefaultContainer = "WebM", VideoResolution = "360p" });

            using (frmLabels labels = new frmLabels())
            {
                labels.Shown += (s, e) =>
                {
                    Ui.Field<ListView>(labels, "lvQualities").Items[1].Selected = true;
                    // The quality details form opened by More info is ended through its own Cancel
                    // handler, so control returns to the labels dialog.
                    Ui.OnOpen<frmQualities>(details => Ui.Click(details, "btnCancel_Click"));
                    Ui.Click(labels, "btnMoreInfo_Click");
                    // A blank title is refused the same way as a blank save path: OK leaves the
                    // dialog visible.
                    Ui.Field<YoutubeTextbox>(labels, "txtTitle").Text = " ";
                    Ui.Answer("Information Missing", "OK");
                    Ui.Click(labels, "btnOK_Click");
                    Assert.True(labels.Visible);
                    Ui.Click(labels, "btnCancel_Click");
                };

                // Cancel makes ShowDialog return null, and neither the blanked title nor the
                // selected quality reaches the video.
                Assert.Null(labels.ShowDialog(null, video));
            }

            Assert.Equal("Title", video.Title);
            Assert.Same(video.VideoQualityCollection[0], video.VideoQuality);
        }
    }
}
