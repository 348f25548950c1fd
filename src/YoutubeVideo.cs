using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Fenvivan
{
    /// <summary>
    /// Provides most of the functions for working with Youtube video
    /// </summary>
    public class YoutubeVideo
    {
        #region Constructors
        #region YoutubeVideo
        /// <summary>
        /// Initializes a new instance of the YoutubeVideo class
        /// </summary>
        /// <param name="pID">Video ID</param>
        /// <param name="pLink">Link to watch the video</param>
        /// <param name="pTitle">Name of the video as described by the uploading user</param>
        /// <param name="pArtist">Name of the artist of the music</param>
        /// <param name="pAlbum">Album of the song in the video</param>
        /// <param name="pDuration">Length of the video in seconds</param>
        public YoutubeVideo(string pID, string pLink, string pTitle, string pArtist, string pAlbum, int pDuration)
        {
            ID = pID;
            Link = pLink;
            Title = pTitle;
            Artist = pArtist;
            Album = pAlbum;
            Duration = pDuration;
        }
        #endregion
        #endregion

        #region Properties
        #region ID
        /// <summary>
        /// Gets or sets the Id of the video
        /// </summary>

        public string ID { get; set; }
        #endregion
        #region Link
        /// <summary>
        /// Gets or sets the link to the video official page
        /// </summary>

        public string Link { get; set; }
        #endregion
        #region Title
        /// <summary>
        /// Gets or sets the title of the video as described by the uploading user
        /// </summary>

        public string Title { get; set; }
        #endregion
        #region Artist
        /// <summary>
        /// Gets or sets the artist the song of the video belongs to
        /// </summary>

        public string Artist { get; set; }
        #endregion
        #region Album
        /// <summary>
        /// Gets or sets the album the song of the video belongs to
        /// </summary>

        public string Album { get; set; }
        #endregion
        #region VideoFilename
        /// <summary>
        /// Gets the file name of the video based on the selected VideoQuality
        /// </summary>
        public string VideoFilename
        {
            // VideoQuality must already be set, since this getter reads it without a null check.
            // The extension is the lower-cased container, so "MP4" gives ".mp4".
            get { return this.VideoFilenamePlain + "." + VideoQuality.DefaultContainer.ToLower(); }
        }
        #endregion
        #region VideoFilenamePlain
        private string pVideoFilenamePlain;
        /// <summary>
        /// Gets or sets the video file name without specifying the file extension
        /// </summary>
        public string VideoFilenamePlain
        {
            // When no name has been set, the title is used. Setting an empty string keeps it
            // empty; only null falls back to the title. The result is passed through fixFileName,
            // so invalid characters are removed on every read.
            get { return Functions.fixFileName((this.pVideoFilenamePlain == null ? Title : this.pVideoFilenamePlain)); }
            set { this.pVideoFilenamePlain = value; }
        }
        #endregion
        #region AudioFilename
        /// <summary>
        /// Gets the file name of the audio based on the specified format in the setting
        /// </summary>
        public string AudioFilename
        {
            // The extension comes from the enum name of the saved AudioFormat setting,
            // lower-cased.
            get { return this.AudioFilenamePlain + "." + ((AudioFormats)Properties.Settings.Default.AudioFormat).ToString().ToLower(); }
        }
        #endregion
        #region AudioFilenamePlain
        private string pAudioFilenamePlain;
        /// <summary>
        /// Gets or sets the audio file name without specifying the file extension
        /// </summary>
        public string AudioFilenamePlain
        {
            // Follows the same null-to-title fallback and the same cleaning as the video name.
            get { return Functions.fixFileName((this.pAudioFilenamePlain == null ? Title : this.pAudioFilenamePlain)); }
            set { this.pAudioFilenamePlain = value; }
        }
        #endregion
        #region CoverLink
        /// <summary>
        /// Gets the link to download the 480x360 pixel cover of the video
        /// </summary>
        public string CoverLink
        {
            get { return "http://i2.ytimg.com/vi/" + this.ID + "/0.jpg"; }
        }
        #endregion
        #region Cover
        private Image pCover;
        /// <summary>
        /// Gets or sets the 480x360 pixel cover image for the video
        /// </summary>
        public Image Cover
        {
            // Until a cover is set, every read loads the placeholder from disk again and returns a
            // new Image each time.
            get { return (this.pCover == null ? Image.FromFile(Path.Combine(Application.StartupPath, "Images", "Thumbnail.jpg")) : this.pCover); }
            set { this.pCover = value; }
        }
        #endregion
        #region Length
        /// <summary>
        /// Gets or sets the length of the video in seconds
        /// </summary>

        public int Duration { get; set; }
        #endregion
        #region VideoQualityCollection
        /// <summary>
        /// Gets or sets the collection of video qualities with video and audio URLs
        /// </summary>

        public List<YoutubeVideoQuality> VideoQualityCollection { get; set; }
        #endregion
        #region VideoQuality
        /// <summary>
        /// Gets or sets the preferred quality of music or video to get, based on the preferences that have been set
        /// </summary>

        public YoutubeVideoQuality VideoQuality { get; set; }
        #endregion
        #endregion

        #region Methods
        #region GetCover
        /// <summary>
        /// Gets the 480x360 pixel cover image for the video
        /// </summary>
        public void GetCover()
        {
            // Any download or decode failure is swallowed, and Cover then keeps its previous
            // value.
            try
            {
                var wc = new WebClient();
                // With no proxy set, the request goes straight out and skips the system proxy
                // lookup.
                wc.Proxy = null;
                using (MemoryStream _stream = new MemoryStream(wc.DownloadData(CoverLink)))
                {
                    this.Cover = Image.FromStream(_stream);
                }
            }
            catch { }
        }
        #endregion
        #region StartGetQualities
        /// <summary>
        /// Starts the process of getting qualities of the video
        /// </summary>
        public void StartGetQualities()
        {
            // A background thread does not keep the process alive. Results and failures are
            // reported only through the two events.
            Thread _thread = new Thread(GetQualities);
            _thread.IsBackground = true;
            _thread.Start();
        }
        #endregion
        #region GetQualities
        /// <summary>
        /// Gets the different qualities of the video
        /// </summary>
        public void GetQualities()
        {
            try
            {
                var wc = new WebClient(); //Initialize of new WebClient
                wc.Proxy = null;

                string html = wc.DownloadString(this.Link); //Download the html text of the video page

                //Validation system for collecting the qualities
                Match matchEncodedstreammap = Regex.Match(html, @"url_encoded_fmt_stream_map=([^\\]*)");

                if (!matchEncodedstreammap.Success)
                {
                    //Stream map not found
                    RaiseError("Stream map not found");
                    return;
                }

                // The stream map arrives percent-encoded twice, so it is unescaped twice before
                // the parameters inside it can be matched.
                string unescapedStreamMap = Uri.UnescapeDataString(Uri.UnescapeDataString(matchEncodedstreammap.Groups[1].Value));

                Match matchFmtlist = Regex.Match(html, @"fmt_list=([^\\]*)");

                if (!matchFmtlist.Success)
                {
                    //Fmt list not found
                    RaiseError("Fmt list not found");
                    return;
                }

                // The format list is encoded only once, so a single unescape is enough here.
                string unescapedFmtList = Uri.UnescapeDataString(matchFmtlist.Groups[1].Value);

                List<FMTParameter> fmtlist = new List<FMTParameter>();

                // Each comma-separated entry is split on '/': the first piece is the itag and the
                // second the resolution. An entry without '/' throws and ends in "Unknown quality
                // error".
                foreach (string s in unescapedFmtList.Split(','))
                {
                    var l = s.Split('/');
                    fmtlist.Add(new FMTParameter() { itag = l[0], resolution = l[1] });
                }

                // Only plain http hosts match here. The host and path are taken from the first url
                // in the map and reused for every quality.
                Match matchHostPath = Regex.Match(unescapedStreamMap, @"url=(http:\/\/[^\/]*\/videoplayback\?)");

                if (!matchHostPath.Success)
                {
                    //Host and path parameter not found
                    RaiseError("Host and path parameter not found");
                    return;
                }

                string HostPath = matchHostPath.Groups[1].Value;

                // The cp, ip, id, gcr, expire and upn values come from their first occurrence
                // only, and the same values go into every quality's URL.
                Match matchCp = Regex.Match(unescapedStreamMap, @"cp=([^&,]*)");

                if (!matchCp.Success)
                {
                    //Cp parameter not found
                    RaiseError("Cp parameter not found");
                    return;
                }

                string CPParam = matchCp.Groups[1].Value;

                Match matchIp = Regex.Match(unescapedStreamMap, @"ip=([^&,]*)");

                if (!matchIp.Success)
                {
                    //Ip parameter not found
                    RaiseError("Ip parameter not found");
                    return;
                }

                string IPParam = matchIp.Groups[1].Value;

                Match matchId = Regex.Match(unescapedStreamMap, @"id=([^&,]*)");

                if (!matchId.Success)
                {
                    //Id parameter not found
                    RaiseError("Id parameter not found");
                    return;
                }

                string IDParam = matchId.Groups[1].Value;

                Match matchGcr = Regex.Match(unescapedStreamMap, @"gcr=([^&,]*)");
                // gcr is optional. An empty value means the "&gcr=" part is left out of the URL
                // altogether.
                string GCRParam = string.Empty;
                if (matchGcr.Success)
                {
                    GCRParam = matchGcr.Groups[1].Value;
                }

                Match matchExpire = Regex.Match(unescapedStreamMap, @"expire=([^&,]*)");

                if (!matchExpire.Success)
                {
                    //Expire parameter not found
                    RaiseError("Expire parameter not found");
                    return;
                }

                string ExpireParam = matchExpire.Groups[1].Value;
                string SourceParam = "youtube";
                string RateBypassParam = "yes";
                string KeyParam = "yt1";
                string IPBitsParam = "8";

                Match matchUpn = Regex.Match(unescapedStreamMap, @"upn=([^&,]*)");

                if (!matchUpn.Success)
                {
                    //Upn parameter not found
                    RaiseError("Upn parameter not found");
                    return;
                }

                string UpnParam = matchUpn.Groups[1].Value;

                // The sparams and sig values differ per format. Later they are paired with
                // fmt_list by position, so the i-th match is assumed to belong to the i-th format
                // entry.
                MatchCollection matchSparams = Regex.Matches(unescapedStreamMap, @"sparams=([^&,]*)");

                if (matchSparams.Count < 1)
                {
                    //Sparams parameter not found
                    RaiseError("Sparams parameters not found");
                    return;
                }

                // There must be at least one sparams value for each format entry, or the indexing
                // in the loop below would go out of range.
                if (matchSparams.Count < fmtlist.Count)
                {
                    //Sparams count error
                    RaiseError("Sparams parameters error");
                    return;
                }

                MatchCollection matchSig = Regex.Matches(unescapedStreamMap, @"sig=([^&,]*)");

                if (matchSig.Count < 1)
                {
                    //Signature parameter not found
                    RaiseError("Signature parameters not found");
                    return;
                }

                // The same rule holds for the signatures: one for each format entry.
                if (matchSig.Count < fmtlist.Count)
                {
                    //Signature count error
                    RaiseError("Signature parameters error");
                    return;
                }

                string ThrottleFactorParam = "throttle-factor";
                string FactorParam = "1.25";
                string BurstParam = "40";

                VideoQualityCollection = new List<YoutubeVideoQuality>();

                //Organize all parameters by quality
                for (int i = 0; i < fmtlist.Count; i++)
                {
                    string itag = fmtlist[i].itag;

                    string _videoURL = HostPath +
                        "cp=" + CPParam +
                        "&expire=" + ExpireParam +
                        (GCRParam != string.Empty ? "&gcr=" + GCRParam : "") +
                        "&id=" + IDParam +
                        "&ip=" + IPParam +
                        "&ipbits=" + IPBitsParam +
                        "&key=" + KeyParam +
                        "&ratebypass=" + RateBypassParam +
                        "&source=" + SourceParam +
                        "&upn=" + UpnParam;

                    string sParamitag = matchSparams[i].Groups[1].Value;
                    string SigValue = matchSig[i].Groups[1].Value;

                    _videoURL += "&sparams=" + sParamitag;
                    // The throttle parameters are added only when sparams names them, so each URL
                    // carries exactly the fields its own sparams lists.
                    _videoURL +=
                        (sParamitag.Contains("algorithm") ? "&algorithm=" + ThrottleFactorParam : "") +
                        (sParamitag.Contains("factor") ? "&factor=" + FactorParam : "") +
                        (sParamitag.Contains("burst") ? "&burst=" + BurstParam : "");
                    _videoURL += "&signature=" + SigValue;

                    _videoURL += "&itag=" + itag;

                    int itag2int = 0;
                    // Non-numeric itags and itag 0 are skipped without raising an error.
                    if (int.TryParse(itag, out itag2int) && itag2int != 0)
                    {
                        // Itags that Codecs does not accept are dropped before any network request
                        // is made for them.
                        if (Codecs.validateItag(itag2int))
                        {
                            // This sends one synchronous HEAD request per quality. A result of 0
                            // means the request failed or the length was missing or unparsable,
                            // and that quality is then dropped.
                            int filesize = Functions.getFileSize(_videoURL);

                            if (filesize > 0)
                            {
                                YoutubeVideoQuality vq = new YoutubeVideoQuality();

                                vq.itag = itag2int;
                                vq.AudioBitrate = Codecs.itagToAudioBitrate(itag2int);
                                vq.AudioEncoding = Codecs.itagToAudioEncoding(itag2int);
                                vq.DefaultContainer = Codecs.itagToDefaultContainer(itag2int);
                                vq.URL = _videoURL;
                                vq.VideoBitrate = Codecs.itagToVideoBitrate(itag2int);
                                vq.VideoEncoding = Codecs.itagToVideoEncoding(itag2int);
                                vq.VideoProfile = Codecs.itagToVideoProfile(itag2int);
                                vq.VideoResolution = Codecs.itagToVideoResolution(itag2int);
                                vq.Size = filesize;
                                vq.Resolution = fmtlist[i].resolution;

                                VideoQualityCollection.Add(vq);
                            }
                        }
                    }
                }

                // The error is raised only when every format was rejected. Partial failures are
                // silent.
                if (VideoQualityCollection.Count < 1)
                {
                    //No qualities found
                    RaiseError("No qualities found");
                    return;
                }

                // The preferred quality is chosen before the event fires, so handlers can rely on
                // VideoQuality being set.
                this.VideoQuality = this.GetPreferredQuality();

                // When started through StartGetQualities, this event fires on the worker thread,
                // so handlers that touch controls must marshal to the UI thread.
                if (VideoQualityCollectionSet != null)
                {
                    VideoQualityCollectionSet();
                }
            }
            catch
            {
                //Unknown quality error
                RaiseError("Unknown quality error");
            }
        }
        #endregion
        #region GetPreferredQuality
        /// <summary>
        /// Picks a quality with this fallback order: container, resolution and 3D all matching;
        /// then container only; then resolution only; then 3D only; otherwise the first entry. It
        /// returns null only when the collection is empty.
        /// </summary>
        private YoutubeVideoQuality GetPreferredQuality()
        {
            #region Get preference for the selected video format
            string preferredContainerString = "";

            // A setting outside the enum leaves the string empty, so the container test never
            // matches and the later fallbacks decide.
            switch ((VideoFormats)Properties.Settings.Default.VideoFormat)
            {
                case VideoFormats.FLV:
                    preferredContainerString = "FLV";
                    break;
                case VideoFormats.MP4:
                    preferredContainerString = "MP4";
                    break;
                case VideoFormats.ThreeGP:
                    preferredContainerString = "3GP";
                    break;
                case VideoFormats.WebM:
                    preferredContainerString = "WebM";
                    break;
            }
            #endregion

            #region Get preference for the selected video quality
            string preferredQualityString = "";

            switch ((Qualities)Properties.Settings.Default.Quality)
            {
                case Qualities.FourHundredEighty:
                    preferredQualityString = "480p";
                    break;
                case Qualities.SevenHundredTwenty:
                    preferredQualityString = "720p";
                    break;
                case Qualities.ThousandEighty:
                    preferredQualityString = "1080p";
                    break;
                case Qualities.ThreeHundredSixty:
                    preferredQualityString = "360p";
                    break;
            }
            #endregion

            YoutubeVideoQuality result = null;
            // This default stands when none of the filters below finds a match.
            if (VideoQualityCollection.Count > 0)
            {
                result = VideoQualityCollection[0];
            }

            if (VideoQualityCollection.Where(i => i.DefaultContainer == preferredContainerString && i.VideoResolution == preferredQualityString && i.Is3D == Properties.Settings.Default.ThreeD).Count() > 0)
            {
                result = VideoQualityCollection.Where(i => i.DefaultContainer == preferredContainerString && i.VideoResolution == preferredQualityString && i.Is3D == Properties.Settings.Default.ThreeD).First();
            }
            else if (VideoQualityCollection.Where(i => i.DefaultContainer == preferredContainerString).Count() > 0)
            {
                result = VideoQualityCollection.Where(i => i.DefaultContainer == preferredContainerString).First();
            }
            else if (VideoQualityCollection.Where(i => i.VideoResolution == preferredQualityString).Count() > 0)
            {
                result = VideoQualityCollection.Where(i => i.VideoResolution == preferredQualityString).First();
            }
            else if (VideoQualityCollection.Where(i => i.Is3D == Properties.Settings.Default.ThreeD).Count() > 0)
            {
                result = VideoQualityCollection.Where(i => i.Is3D == Properties.Settings.Default.ThreeD).First();
            }

            return result;
        }
        #endregion
        #endregion

        #region RaiseError
        /// <summary>
        /// This is a no-op when nothing is subscribed, so failures are then not reported anywhere.
        /// </summary>
        private void RaiseError(string desc)
        {
            if (VideoQualityFailed != null)
            {
                VideoQualityFailed(this, desc);
            }
        }
        #endregion

        #region Events
        #region VideoQualityCollectionSet
        /// <summary>
        /// Represents delegate to handle the VideoQualityCollectionSet event
        /// </summary>
        public event VideoQualityCollectionSetHandler VideoQualityCollectionSet;
        #endregion
        #region VideoQualityFailed
        /// <summary>
        /// Represents the fail during in the process of getting video qualities event
        /// </summary>
        public event VideoQualityFailedHandler VideoQualityFailed;
        #endregion
        #endregion
    }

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
