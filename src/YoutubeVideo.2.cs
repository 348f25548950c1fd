using System;
using System.Web;
using System.Windows.Forms;
using System.Timers;
using iTunesLib;

namespace Fenvivan
{
    public struct FMTParameter
    {
        public string itag;
        public string resolution;
    }

    /// <summary>
    /// These values are plain sequential numbers, not bit flags: FourHundredEighty (3) equals
    /// SevenHundredTwenty | ThousandEighty, so only compare for equality.
    /// </summary>
    [Flags]
    public enum Qualities
    {
        SevenHundredTwenty = 1,
        ThousandEighty = 2,
        FourHundredEighty = 3,
        ThreeHundredSixty = 4
    }
    [Flags]
    public enum VideoFormats
    {
        MP4 = 1,
        FLV = 2,
        WebM = 3,
        ThreeGP = 4
    }
    [Flags]
    public enum AudioFormats
    {
        M4A = 1,
        MP3 = 2
    }

    public delegate void VideoQualityFailedHandler(YoutubeVideo pVideo, string pDescription);
    public delegate void DownloadCompletedHandler(DownloadCompletedEventArgs e);
    public delegate void DownloadsCompletedHandler(DownloadsCompletedEventArgs e);
    public delegate void VideoQualityCollectionSetHandler();

    public enum DownloadMode
    {
        Downloading,
        Waiting,
        Restarting
    }
    /// <summary>
    /// KeepBoth starts at 1, so 0 is not a named member.
    /// </summary>
    public enum DuplicateMode
    {
        KeepBoth = 1,
        Overwrite,
        Cancel
    }

    public enum YoutubeLinkType
    {
        /// <summary>
        /// None = 0 is the default for a link type that was never set.
        /// </summary>
        None = 0,
        Normal,
        User,
        Playlist
    }
}
