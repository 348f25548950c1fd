/*
 * Runs the jobs that go over the network, link reading, quality lists, the update check and
 * search, against the server the test run points them at. Every expected ID, title and count comes
 * from that server's fixed data. Settings are reset after each test. Search results arrive after
 * the click handler returns, so the search tests wait for them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Fenvivan.Tests
{
    /// <summary>
    /// Jobs that read the video site and the update service, against the stand-in server.
    /// </summary>
    public class SiteTests : IDisposable
    {
        public void Dispose()
        {
            Properties.Settings.Default.Reset();
        }

        [Fact]
        public void GetInfos_reads_a_video_and_splits_artist_and_title()
        {
            // For "artist - title" names, the part before the dash is expected in Artist and the
            // rest in Title. Album is expected to read lanternsmusic.
            LinkParser parser = new LinkParser("http://youtu.be/kX3vT9qLm2A", null);

            Assert.True(parser.Validate());
            Assert.True(parser.GetInfos());

            YoutubeVideo video = Assert.Single(parser.Videos);
            Assert.Equal("kX3vT9qLm2A", video.ID);
            Assert.Equal("Night Train", video.Title);
            Assert.Equal("The Lanterns", video.Artist);
            Assert.Equal("lanternsmusic", video.Album);
            Assert.Equal(4, video.Duration);
        }

        [Fact]
        public void GetInfos_reads_a_playlist_and_keeps_undashed_titles()
        {
            // A name without a dash keeps the whole name as Title, with quietfields as Artist.
            // "Paper Boats - Live" is expected to stay whole as the title.
            LinkParser parser = new LinkParser("http://www.youtube.com/playlist?list=PL4Fen1vanMix0Q7Zx", null);

            Assert.True(parser.Validate());
            Assert.True(parser.GetInfos());

            Assert.Equal(new[] { "kX3vT9qLm2A", "pQ7rN2sWd8E", "Lb5-tYu_8Qw" }, parser.Videos.Select(v => v.ID));
            Assert.Equal("Field Recording at Dawn", parser.Videos[1].Title);
            Assert.Equal("quietfields", parser.Videos[1].Artist);
            Assert.Equal("Paper Boats - Live", parser.Videos[2].Title);
            Assert.Equal(new[] { 4, 3, 3 }, parser.Videos.Select(v => v.Duration));
        }

        [Fact]
        public void GetInfos_reads_every_page_of_a_long_playlist()
        {
            // A list of 27 entries is read to the end; the last ID proves the final page was
            // included.
            LinkParser parser = new LinkParser("http://www.youtube.com/playlist?list=PL4Fen1van_Takes27", null);

            Assert.True(parser.Validate());
            Assert.True(parser.GetInfos());

            Assert.Equal(27, parser.Videos.Count);
            Assert.Equal("take0000007", parser.Videos.Last().ID);
        }

        [Fact]
        public void GetInfos_reads_a_users_uploads()
        {
            LinkParser parser = new LinkParser("http://www.youtube.com/user/miralakeofficial", null);

            Assert.True(parser.Validate());
            Assert.True(parser.GetInfos());

            Assert.Equal(new[] { "Lb5-tYu_8Qw", "sess0000001" }, parser.Videos.Select(v => v.ID));
        }

        [Theory]
        [InlineData("list=PL4Fen1vanMix0Q7Zx", YoutubeLinkType.Playlist, 3)]
        [InlineData("list=UULanternsMusicUploads01", YoutubeLinkType.User, 2)]
        public void A_watch_link_in_a_list_offers_the_whole_list(string list, YoutubeLinkType type, int count)
        {
            Properties.Settings.Default.CheckForUpdates = false;
            using (frmMain main = new frmMain())
            {
                main.Show();
                // main is passed so the parser can ask its Download Playlist question. Answering
                // Yes turns the watch link into its list: Playlist with 3 videos for the PL list,
                // User with 2 for the UU list.
                LinkParser parser = new LinkParser("http://www.youtube.com/watch?v=kX3vT9qLm2A&" + list, main);

                Ui.Answer("Download Playlist", "Yes");
                Assert.True(parser.Validate());
                Assert.Equal(type, parser.LinkType);
                Assert.True(parser.GetInfos());
                Assert.Equal(count, parser.Videos.Count);
            }
        }

        [Fact]
        public void GetInfos_fails_for_an_unknown_video()
        {
            // Validate checks only the link's form, so it passes. GetInfos fails because the
            // server has no such video.
            LinkParser parser = new LinkParser("http://youtu.be/unknown0000", null);

            Assert.True(parser.Validate());
            Assert.False(parser.GetInfos());
        }

        [Fact]
        public void GetQualities_lists_the_formats_and_picks_the_preferred_one()
        {
            // With WebM at 360p preferred, itag 43 is chosen even though itag 22 comes first in
            // the list.
            Properties.Settings.Default.VideoFormat = (byte)VideoFormats.WebM;
            Properties.Settings.Default.Quality = (byte)Qualities.ThreeHundredSixty;
            YoutubeVideo video = new YoutubeVideo("kX3vT9qLm2A", "http://www.youtube.com/watch?v=kX3vT9qLm2A", "Night Train", "The Lanterns", "", 4);
            bool set = false;
            video.VideoQualityCollectionSet += () => set = true;

            video.GetQualities();

            Assert.True(set);
            // Every listed quality must have a size, and the first is expected to report 1280x720.
            Assert.Equal(new[] { 22, 18, 45, 43, 34, 5, 36, 17 }, video.VideoQualityCollection.Select(q => q.itag));
            Assert.All(video.VideoQualityCollection, q => Assert.True(q.Size > 0));
            Assert.Equal("1280x720", video.VideoQualityCollection[0].Resolution);
            Assert.Equal(43, video.VideoQuality.itag);
        }

        /// <summary>
        /// A page without a stream map and an unknown video give different failure descriptions
        /// through VideoQualityFailed.
        /// </summary>
        [Theory]
        [InlineData("zZ0nFrmt4Rq", "Stream map not found")]
        [InlineData("unknown0000", "Unknown quality error")]
        public void GetQualities_reports_a_page_it_cannot_use(string id, string reason)
        {
            YoutubeVideo video = new YoutubeVideo(id, "http://www.youtube.com/watch?v=" + id, "Title", "Artist", "", 3);
            string failure = null;
            video.VideoQualityFailed += (v, description) => failure = description;

            video.GetQualities();

            Assert.Equal(reason, failure);
        }

        [Fact]
        public void Updater_reports_an_update_only_when_the_release_differs()
        {
            // The FENVIVAN_RELEASE variable names the release file. Other content is expected to
            // count as an update, while a copy of this executable counts as none.
            string release = Environment.GetEnvironmentVariable("FENVIVAN_RELEASE");

            File.WriteAllText(release, "another build");
            Assert.True(new Updater().Check());

            File.Copy(Application.ExecutablePath, release, true);
            Assert.False(new Updater().Check());
        }

        /// <summary>
        /// Shows the search form, types the query and presses Search; returns the result list.
        /// </summary>
        static YoutubeSearchListview Search(frmSearch search, string query)
        {
            search.Show();
            Ui.Field<YoutubeTextbox>(search, "txtSearch").Text = query;
            Ui.Click(search, "btnSearch_Click");
            return Ui.Field<YoutubeSearchListview>(search, "youtubeSearchListview1");
        }

        [Fact]
        public void Search_lists_fifteen_results_and_shows_more()
        {
            using (frmMain main = new frmMain())
            using (frmSearch search = new frmSearch(main))
            {
                YoutubeSearchListview results = Search(search, "studio session");
                // The first page is expected to hold 15 results in Items, plus a show-more entry
                // among RealItems.
                Ui.WaitFor(() => results.RealItems.OfType<YoutubeSearchMoreListviewItem>().Any());
                Assert.Equal(15, results.Items.Count);

                // After ShowMore the list is expected to hold 2 items and no show-more entry
                // remains.
                Ui.Click(search, "youtubeSearchListview1_ShowMore");
                Ui.WaitFor(() => results.Items.Count == 2);
                Assert.Empty(results.RealItems.OfType<YoutubeSearchMoreListviewItem>());

                search.Close();
            }
        }

        [Fact]
        public void A_new_search_replaces_one_still_running()
        {
            using (frmMain main = new frmMain())
            using (frmSearch search = new frmSearch(main))
            {
                YoutubeSearchListview results = Search(search, "studio session");
                // The second search starts before the first has finished. Once things settle, only
                // the second query's single result may be listed.
                Search(search, "field recording");

                Ui.WaitFor(() => results.Items.Count > 0);
                Ui.Settle(2000);
                Assert.Equal("pQ7rN2sWd8E", Ui.Field<YoutubeVideo>(Assert.Single(results.Items), "Video").ID);
            }
        }

        [Fact]
        public void Search_says_when_nothing_is_found()
        {
            using (frmMain main = new frmMain())
            using (frmSearch search = new frmSearch(main))
            {
                YoutubeSearchListview results = Search(search, "nothing like this");
                // When nothing is found, RealItems stays empty and the back message tells the
                // user.
                Ui.WaitFor(() => results.BackMessage == "No entries found !");
                Assert.Empty(results.RealItems);
            }
        }

        [Fact]
        public void A_ytb_file_and_a_ytb_argument_add_their_valid_links()
        {
            Properties.Settings.Default.CheckForUpdates = false;
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ytb");
            // The blank line and "not a link" are skipped. The two valid links in the file plus
            // the one after the ytb: prefix give three rows.
            File.WriteAllLines(file, new[] { "http://www.youtube.com/watch?v=kX3vT9qLm2A", "", "not a link", "http://youtu.be/pQ7rN2sWd8E" });

            using (frmMain main = new frmMain())
            {
                main.Show();
                YoutubeListview list = Ui.Field<YoutubeListview>(main, "youtubeListview1");

                main.ReadYoutubeFile(file);
                main.ReadYoutubeFile("ytb:http://youtu.be/Lb5-tYu_8Qw");

                Ui.WaitFor(() => list.Items.Count == 3 && list.Items.All(i => i.HasQualities));
                // The IDs are sorted before comparing, because rows may arrive in any order.
                Assert.Equal(new[] { "Lb5-tYu_8Qw", "kX3vT9qLm2A", "pQ7rN2sWd8E" }, list.Items.Select(i => i.Video.ID).OrderBy(id => id, StringComparer.Ordinal));
            }
        }
    }
}
