/*
 * Checks link recognition without the network. LinkParser.Validate sorts a link into Normal,
 * Playlist or User and leaves None for anything else. The static helpers in Functions accept only
 * single-video links and read the ID from watch links. Every parser here is built with null as its
 * second argument.
 */
using Xunit;

namespace Fenvivan.Tests
{
    public class LinkRulesTests
    {
        /// <summary>
        /// The watch, youtu.be, embed, /v/ and googleapis forms all count as one video, and each
        /// carries the same 11-character ID. The accepted list ID is 18 characters.
        /// </summary>
        [Theory]
        [InlineData("http://www.youtube.com/watch?v=abcDEF12_-z", YoutubeLinkType.Normal)]
        [InlineData("https://youtu.be/abcDEF12_-z", YoutubeLinkType.Normal)]
        [InlineData("http://youtube.com/embed/abcDEF12_-z", YoutubeLinkType.Normal)]
        [InlineData("http://youtube.com/v/abcDEF12_-z", YoutubeLinkType.Normal)]
        [InlineData("http://youtube.googleapis.com/v/abcDEF12_-z", YoutubeLinkType.Normal)]
        [InlineData("http://www.youtube.com/playlist?list=ABCDEFGHIJ12345678", YoutubeLinkType.Playlist)]
        [InlineData("http://www.youtube.com/user/someone", YoutubeLinkType.User)]
        public void Validate_accepts_each_link_form(string link, YoutubeLinkType type)
        {
            LinkParser parser = new LinkParser(link, null);

            Assert.True(parser.Validate());
            Assert.Equal(type, parser.LinkType);
        }

        /// <summary>
        /// Refused here: a non-http scheme, another host, a watch link without v, list IDs shorter
        /// or longer (20 characters) than the accepted 18, and a channel path.
        /// </summary>
        [Theory]
        [InlineData("not a link")]
        [InlineData("ftp://www.youtube.com/watch?v=abcDEF12_-z")]
        [InlineData("http://example.com/watch?v=abcDEF12_-z")]
        [InlineData("http://www.youtube.com/watch?x=1")]
        [InlineData("http://www.youtube.com/playlist?list=short")]
        [InlineData("http://www.youtube.com/playlist?list=ABCDEFGHIJ12345678XY")]
        [InlineData("http://www.youtube.com/channel/abc")]
        public void Validate_refuses_other_links(string link)
        {
            LinkParser parser = new LinkParser(link, null);

            Assert.False(parser.Validate());
            Assert.Equal(YoutubeLinkType.None, parser.LinkType);
        }

        [Fact]
        public void GetInfos_fetches_nothing_before_a_link_is_validated()
        {
            // Validate was never called, so GetInfos returns false instead of fetching.
            Assert.False(new LinkParser("http://youtu.be/abcDEF12_-z", null).GetInfos());
        }

        /// <summary>
        /// Unlike Validate, this helper rejects a playlist link. It also rejects an ID shorter than
        /// 11 characters, other hosts, and non-http links.
        /// </summary>
        [Theory]
        [InlineData("http://www.youtube.com/watch?v=abcDEF12_-z", true)]
        [InlineData("https://youtube.com/embed/abcDEF12_-z", true)]
        [InlineData("http://youtube.com/v/abcDEF12_-z", true)]
        [InlineData("http://youtu.be/abcDEF12_-z", true)]
        [InlineData("http://www.youtube.com/playlist?list=ABCDEFGHIJ12345678", false)]
        [InlineData("http://youtu.be/short", false)]
        [InlineData("http://example.com/watch?v=abcDEF12_-z", false)]
        [InlineData("mailto:someone@youtube.com", false)]
        [InlineData("garbage", false)]
        public void ValidatePlainYoutubeURL_takes_only_single_video_links(string link, bool valid)
        {
            Assert.Equal(valid, Functions.ValidatePlainYoutubeURL(link));
        }

        [Fact]
        public void IDFromLink_reads_only_watch_links()
        {
            // The ID is found even when v is not the first parameter. A short ID gives an empty
            // string, and youtu.be links are not read at all.
            Assert.Equal("abcDEF12_-z", Functions.IDFromLink("http://www.youtube.com/watch?feature=x&v=abcDEF12_-z"));
            Assert.Equal(string.Empty, Functions.IDFromLink("http://www.youtube.com/watch?v=short"));
            Assert.Equal(string.Empty, Functions.IDFromLink("http://youtu.be/abcDEF12_-z"));
        }
    }
}
