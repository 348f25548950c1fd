/*
 * Table tests for the text helpers in Functions and the itag lookups in Codecs, each result
 * checked against a fixed expected value. The size checks build their expected numbers with
 * ToString("F"), so they follow the current culture's decimal separator just as the code under
 * test does.
 */
using Xunit;

namespace Fenvivan.Tests
{
    public class FunctionsTests
    {
        /// <summary>
        /// Seconds always take two digits. Minutes take two digits only once hours appear: 65 gives
        /// 1:05, while 3725 is 1 h 2 min 5 s and reads 1:02:05.
        /// </summary>
        [Theory]
        [InlineData(0, "0:00")]
        [InlineData(65, "1:05")]
        [InlineData(75, "1:15")]
        [InlineData(3600, "1:00:00")]
        [InlineData(3725, "1:02:05")]
        [InlineData(3735, "1:02:15")]
        public void ParseSeconds_pads_the_seconds_and_the_minutes_of_an_hour(int seconds, string text)
        {
            Assert.Equal(text, Functions.ParseSeconds(seconds));
        }

        [Fact]
        public void SizeToString_uses_decimal_units_with_strict_thresholds()
        {
            // Units step by 1000, and a unit is used only above its threshold. Exactly 1000 stays
            // in B, 1500 becomes 1.50 kB, and 2500000000 becomes 2.50 GB.
            Assert.Equal(1000f.ToString("F") + " B", Functions.sizeToString(1000));
            Assert.Equal(1.5m.ToString("F") + " kB", Functions.sizeToString(1500));
            Assert.Equal(1.5m.ToString("F") + " MB", Functions.sizeToString(1500000L));
            Assert.Equal(2.5m.ToString("F") + " GB", Functions.sizeToString(2500000000m));
        }

        [Fact]
        public void FixFileName_removes_invalid_characters()
        {
            // Only the invalid character is dropped. A name made of nothing else comes back empty.
            Assert.Equal("ab", Functions.fixFileName("a/b"));
            Assert.Equal(string.Empty, Functions.fixFileName("/"));
        }
    }

    public class CodecsTests
    {
        /// <summary>
        /// Each row pairs an itag with its container, resolution, video codec, audio codec and
        /// audio bitrate in kbit/s.
        /// </summary>
        [Theory]
        [InlineData(22, "MP4", "720p", "H.264", "AAC", "192")]
        [InlineData(43, "WebM", "360p", "VP8", "Vorbis", "128")]
        [InlineData(5, "FLV", "240p", "Sorenson H.263", "MP3", "64")]
        [InlineData(17, "3GP", "144p", "MPEG-4 Visual", "AAC", "24")]
        public void Itags_map_to_their_container_and_codecs(int itag, string container, string resolution, string video, string audio, string bitrate)
        {
            Assert.True(Codecs.validateItag(itag));
            Assert.Equal(container, Codecs.itagToDefaultContainer(itag));
            Assert.Equal(resolution, Codecs.itagToVideoResolution(itag));
            Assert.Equal(video, Codecs.itagToVideoEncoding(itag));
            Assert.Equal(audio, Codecs.itagToAudioEncoding(itag));
            Assert.Equal(bitrate, Codecs.itagToAudioBitrate(itag));
        }

        [Fact]
        public void Unknown_itags_are_refused_and_read_as_not_available()
        {
            // itag 140 is outside the known table, so validateItag refuses it and the container
            // lookup answers N/A. itag 84 is expected to report the 3D profile.
            Assert.False(Codecs.validateItag(140));
            Assert.Equal("N/A", Codecs.itagToDefaultContainer(140));
            Assert.Equal("3D", Codecs.itagToVideoProfile(84));
        }
    }
}
