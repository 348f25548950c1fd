/*
 * Runs the main window end to end. Rows are added through AddVideo, the Download button runs the
 * batch, and the tests check row labels, files in a fresh save folder, their tags, and the effects
 * of adding to iTunes and opening the folder. The constructor turns off update checks and iTunes,
 * points SavePath at the folder, and copies ffmpeg and the placeholder cover beside the running
 * host, where the program reads them. Dispose cancels any running download before disposing the
 * window and resets the settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Fenvivan.Tests
{
    /// <summary>
    /// The main window's buttons and rows, with rows downloading from the stand-in site,
    /// converting with the ffmpeg stand-in and ending the batch, as the Download button runs them.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own new random folder and
        /// never sees another's files.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        readonly frmMain main;
        readonly YoutubeListview list;

        public MainWindowTests()
        {
            // These settings are set before the window is created. iTunes stays off unless a test
            // turns it on.
            Properties.Settings.Default.CheckForUpdates = false;
            Properties.Settings.Default.AddToiTunes = false;
            Properties.Settings.Default.SavePath = folder;
            // The program runs ffmpeg and reads its placeholder cover from beside the running
            // executable, here the test host.
            foreach (string file in new[] { Path.Combine("Executables", "ffmpeg"), Path.Combine("Executables", "ffmpeg.exe"), Path.Combine("Images", "Thumbnail.jpg") })
            {
                // Both ffmpeg names are copied, so the program finds the file whether or not its
                // name carries .exe. Overwriting lets later runs replace the copies made earlier.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Application.StartupPath, file)));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Application.StartupPath, file), true);
            }
            main = new frmMain();
            main.Show();
            list = Ui.Field<YoutubeListview>(main, "youtubeListview1");
        }

        public void Dispose()
        {
            // Running downloads are cancelled before the window is disposed, so none keeps writing
            // into the folder after the test ends.
            list.CancelDownload();
            main.Dispose();
            Properties.Settings.Default.Reset();
        }

        YoutubeListviewItem AddRow(string id, string title, string artist)
        {
            main.AddVideo(new YoutubeVideo(id, "http://www.youtube.com/watch?v=" + id, title, artist, "Album", 4), true);
            YoutubeListviewItem item = list.Items.Last();
            // The new last row is returned only once it has its qualities, so the Download button
            // has a quality to fetch.
            Ui.WaitFor(() => item.HasQualities);
            return item;
        }

        void DownloadAll()
        {
            Ui.Click(main, "btnDownload_Click");
            // The batch counts as over only when no row is downloading and the Download button is
            // enabled again.
            Ui.WaitFor(() => list.Items.All(i => !i.Downloading) && Ui.Field<YoutubeButton>(main, "btnDownload").Enabled);
        }

        static string Opened()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "xdg-open-stand-in.txt");
        }

        static string Label(YoutubeListviewItem item)
        {
            return Ui.Field<Label>(item, "progressLabel").Text;
        }

        [Theory]
        [InlineData(AudioFormats.M4A, "taglib/m4a")]
        [InlineData(AudioFormats.MP3, "taglib/mp3")]
        public void Download_converts_to_the_audio_format_and_tags_it(AudioFormats format, string mime)
        {
            // The audio file takes the lower-cased enum name as its extension, so M4A gives Night
            // Train.m4a. Its MIME type as TagLib reports it must match the format.
            Properties.Settings.Default.AudioFormat = (byte)format;
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");

            DownloadAll();

            Assert.True(item.Downloaded);
            Assert.Equal("Completed !", Label(item));
            // After conversion the downloaded .mp4 no longer exists; only the audio file is left.
            Assert.False(File.Exists(Path.Combine(folder, "Night Train.mp4")));
            using (TagLib.File file = TagLib.File.Create(Path.Combine(folder, "Night Train." + format.ToString().ToLower())))
            {
                Assert.Equal(mime, file.MimeType);
                // More than 3 seconds of sound shows the content came through the conversion
                // rather than just an empty file.
                Assert.True(file.Properties.Duration.TotalSeconds > 3);
                Assert.Equal("Night Train", file.Tag.Title);
                Assert.Equal("The Lanterns", file.Tag.FirstPerformer);
                Assert.Equal("Album", file.Tag.Album);
                Assert.Equal("Jamie's Youtube Downloader", file.Tag.Comment);
                Assert.Single(file.Tag.Pictures);
            }
        }

        [Fact]
        public void Download_without_conversion_keeps_the_tagged_video()
        {
            // With conversion off, the .mp4 stays, no .m4a is made, and the video itself carries
            // the tags and the cover.
            Properties.Settings.Default.ConvertVideo = false;
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");

            DownloadAll();

            Assert.True(item.Downloaded);
            Assert.Empty(Directory.GetFiles(folder, "*.m4a"));
            using (TagLib.File file = TagLib.File.Create(Path.Combine(folder, "Night Train.mp4")))
            {
                Assert.Equal(1280, file.Properties.VideoWidth);
                Assert.Equal("Night Train", file.Tag.Title);
                Assert.Single(file.Tag.Pictures);
            }
        }

        [Theory]
        [InlineData(DuplicateMode.KeepBoth, "Night Train_1.mp4", "Completed !")]
        [InlineData(DuplicateMode.Overwrite, "Night Train.mp4", "Completed !")]
        [InlineData(DuplicateMode.Cancel, null, "Video file already exists !")]
        public void A_second_video_file_follows_the_duplicate_mode(DuplicateMode mode, string downloaded, string label)
        {
            // An existing 3-byte file ("old") already holds the name. KeepBoth saves as Night
            // Train_1.mp4 beside it. Overwrite replaces it. Cancel leaves it, keeps the row not
            // downloaded and sets the label.
            Properties.Settings.Default.ConvertVideo = false;
            Properties.Settings.Default.DuplicateMode = (byte)mode;
            File.WriteAllText(Path.Combine(folder, "Night Train.mp4"), "old");
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");

            DownloadAll();

            Assert.Equal(label, Label(item));
            Assert.Equal(downloaded != null, item.Downloaded);
            if (downloaded != null)
                Assert.True(new FileInfo(Path.Combine(folder, downloaded)).Length > 1000);
            // The old file keeps its 3 bytes in every mode except Overwrite. The folder holds 2
            // files only under KeepBoth.
            Assert.Equal(mode != DuplicateMode.Overwrite, File.ReadAllBytes(Path.Combine(folder, "Night Train.mp4")).Length == 3);
            Assert.Equal(mode == DuplicateMode.KeepBoth ? 2 : 1, Directory.GetFiles(folder).Length);
        }

        [Fact]
        public void An_existing_audio_file_cancels_the_conversion_in_cancel_mode()
        {
            // Cancel mode also guards the converted file. An existing .m4a stops the conversion,
            // keeps its old content and leaves the row not downloaded.
            Properties.Settings.Default.DuplicateMode = (byte)DuplicateMode.Cancel;
            File.WriteAllText(Path.Combine(folder, "Night Train.m4a"), "old");
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");

            DownloadAll();

            Assert.False(item.Downloaded);
            Assert.Equal("Audio file already exists", Label(item));
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "Night Train.m4a")));
        }

        [Fact]
        public void Cancel_all_downloads_stops_a_running_download()
        {
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");

            // Download is pressed without waiting, so the row is still downloading when Cancel all
            // is pressed. Afterwards the row, the Download button and the status label must all be
            // back to idle.
            Ui.Click(main, "btnDownload_Click");
            Assert.True(item.Downloading);
            Ui.Click(main, "btnCancelAllDownloads_Click");

            Assert.False(item.Downloading);
            Assert.False(item.Downloaded);
            Assert.Equal("Download canceled", Label(item));
            Assert.True(Ui.Field<YoutubeButton>(main, "btnDownload").Enabled);
            Assert.Equal("Waiting ...", Ui.Field<ToolStripStatusLabel>(main, "lblStatus").Text);
        }

        [Fact]
        public void Cancel_all_downloads_stops_a_running_conversion()
        {
            // Five minutes of sound, long enough to be cancelled while ffmpeg converts it.
            string recording = Path.Combine(folder, "recording.wav");
            // ffmpeg writes 300 seconds of sine tone at 8000 Hz into the save folder, with -v
            // error keeping its output down. The test waits for it to exit before going on.
            Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i sine=duration=300 -ar 8000 \"" + recording + "\"") { UseShellExecute = false }).WaitForExit();
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");
            // The quality's URL is pointed at this local file, so the fetch ends quickly and the
            // long conversion is what gets cancelled.
            item.Video.VideoQuality.URL = new Uri(recording).AbsoluteUri;

            Ui.Click(main, "btnDownload_Click");
            Ui.WaitFor(() => Label(item).StartsWith("Conversion ... ("));
            Ui.Click(main, "btnCancelAllDownloads_Click");

            // Cancelling must end the ffmpeg process itself, not only reset the row.
            Ui.WaitFor(() => Process.GetProcessesByName("ffmpeg").Length == 0, 3);
            Ui.Settle(500);
            Assert.False(item.Downloading);
            Assert.False(item.Downloaded);
        }

        [Fact]
        public void A_failed_row_takes_its_quality_again_and_ends_the_next_batch_once()
        {
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");
            string url = item.Video.VideoQuality.URL;
            // Appending 0 to the URL makes the first batch fail. The URL is restored afterwards.
            item.Video.VideoQuality.URL = url + "0";

            DownloadAll();
            Assert.Equal("Downloading failed !", Label(item));

            item.Video.VideoQuality.URL = url;
            Ui.OnOpen<frmLabels>(labels => Ui.Click(labels, "btnOK_Click"));
            // A failed row gets its labels button back. Confirming its dialog with OK takes a
            // quality again without marking the row downloaded.
            Assert.True(Ui.Field<YoutubeButton>(item, "labelsButton").Enabled);
            Ui.Click(item, "labelsButton_Click");
            Assert.False(item.Downloaded);

            List<int> batches = new List<int>();
            // The handler is attached only before the second batch, so the list proves that batch
            // ends exactly once, with one downloaded row.
            list.DownloadsCompleted += e => batches.Add(e.DownloadedItems);
            DownloadAll();
            Assert.Equal("Completed !", Label(item));
            Assert.Equal(new[] { 1 }, batches);
        }

        [Fact]
        public void A_batch_downloads_one_row_at_a_time_then_hands_each_rows_file_to_iTunes_and_opens_the_folder()
        {
            // Only one download may run at a time, and every poll below asserts that at most one
            // row is downloading.
            Properties.Settings.Default.MaximumSimultaneousDownloads = 1;
            Properties.Settings.Default.AddToiTunes = true;
            Properties.Settings.Default.OpenInExplorer = true;
            string itunes = iTunesLib.iTunesAppClass.LogPath;
            string opened = Opened();
            File.Delete(itunes);
            File.Delete(opened);
            AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");
            // The second row's own conversion button switches conversion off for it, so iTunes
            // receives one .m4a and one .mp4.
            Ui.Click(AddRow("pQ7rN2sWd8E", "Field Recording at Dawn", "quietfields"), "conversionButton_Click");

            Ui.Click(main, "btnDownload_Click");
            Ui.WaitFor(() =>
            {
                Assert.True(list.Items.Count(i => i.Downloading) <= 1);
                return list.Items.All(i => i.Downloaded) && Ui.Field<YoutubeButton>(main, "btnDownload").Enabled;
            });

            string[] added = File.ReadAllLines(itunes);
            Assert.Equal(2, added.Length);
            // Each log line is "playlist<TAB>file". Both files must go to a single playlist whose
            // name starts with "Youtube ".
            Assert.Single(added.Select(line => line.Split('\t')[0]).Distinct(), playlist => playlist.StartsWith("Youtube "));
            Assert.Contains(added, line => line.EndsWith("Night Train.m4a"));
            Assert.Contains(added, line => line.EndsWith("Field Recording at Dawn.mp4"));
            Assert.All(list.Items, i => Assert.True(i.AddedToItunes));
            // The test expects the save folder's path to appear in the file returned by Opened
            // once the batch ends.
            Ui.WaitFor(() => File.Exists(opened));
            Assert.Equal(folder, File.ReadAllText(opened).Trim());
        }
    
        [Fact]
        public void A_video_without_a_cover_gets_its_row_with_the_placeholder_cover()
        {
            // The video has no Cover set and is added with false. Its row image must still hold a
            // 480x360 picture.
            main.AddVideo(new YoutubeVideo("kX3vT9qLm2A", "http://www.youtube.com/watch?v=kX3vT9qLm2A", "Night Train", "The Lanterns", "Album", 4), false);

            YoutubeListviewItemImage image = list.Items.Single().Controls.OfType<YoutubeListviewItemImage>().Single();
            Assert.Equal(new System.Drawing.Size(480, 360), Ui.Field<System.Drawing.Image>(image, "Cover").Size);
        }

        [Fact]
        public void Remove_buttons_take_out_a_row_or_the_downloaded_rows()
        {
            YoutubeListviewItem first = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");
            YoutubeListviewItem second = AddRow("pQ7rN2sWd8E", "Field Recording at Dawn", "quietfields");
            YoutubeListviewItem third = AddRow("Lb5-tYu_8Qw", "Paper Boats - Live", "Mira Lake");

            // Removing the first row moves the others up, so the former second row now sits at Top
            // 0.
            Ui.Click(first, "removeButton_Click");
            Assert.Equal(new[] { second, third }, list.Items);
            Assert.Equal(0, second.Top);

            // Only the row marked Downloaded is removed by this button; the other stays.
            third.Downloaded = true;
            Ui.Click(main, "btnRemoveDownloadedItems_Click");
            Assert.Equal(new[] { second }, list.Items);
        }

        [Fact]
        public void Open_output_directory_opens_the_save_path()
        {
            File.Delete(Opened());

            Ui.Click(main, "btnOpenOutputDirectory_Click");

            Ui.WaitFor(() => File.Exists(Opened()));
            Assert.Equal(folder, File.ReadAllText(Opened()).Trim());
        }

        [Fact]
        public void Copy_URL_puts_the_link_on_the_clipboard()
        {
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");

            // The first item of the row's context menu is expected to copy the row's link.
            item.ContextMenuStrip.Items[0].PerformClick();

            Assert.Equal("http://www.youtube.com/watch?v=kX3vT9qLm2A", Clipboard.GetText());
        }

        [Fact]
        public void About_opens_the_about_box()
        {
            Ui.Click(main, "btnAbout_Click");

            frmAbout about = Application.OpenForms.OfType<frmAbout>().Single();
            Assert.Equal("Version " + typeof(frmAbout).Assembly.GetName().Version, Ui.Field<Label>(about, "lblVersion").Text);
            about.Close();
        }
    
        [Fact]
        public void Add_refuses_an_invalid_link_and_an_unknown_video()
        {
            // A link on another host and an unknown video ID are both refused with an Error
            // message. Each leaves the status at "Waiting ..." and adds no row.
            foreach (string link in new[] { "http://example.com/watch?v=kX3vT9qLm2A", "http://youtu.be/unknown0000" })
            {
                Ui.Answer("Error", "OK");
                main.Add(link);
                Assert.Equal("Waiting ...", Ui.Field<ToolStripStatusLabel>(main, "lblStatus").Text);
            }
            Assert.Empty(list.Items);
        }

        [Fact]
        public void Closing_with_rows_not_downloaded_asks_first()
        {
            YoutubeListviewItem item = AddRow("kX3vT9qLm2A", "Night Train", "The Lanterns");
            // Closing while a download runs asks first. No keeps the window open and the row
            // uncancelled; Yes closes it.
            Ui.Click(main, "btnDownload_Click");

            Ui.Answer("Exit", "No");
            main.Close();
            Assert.True(main.Visible);
            Assert.False(item.Canceled);

            Ui.Answer("Exit", "Yes");
            main.Close();
            Assert.False(main.Visible);
        }
    }
}
