/*
 * Turns a pasted link into a link type and an identifier, then downloads the matching Atom feed
 * and builds the Videos list. Validate must run first: it sets the private id and LinkType that
 * GetInfos reads, and it may ask the user whether to take a whole playlist. Those questions go
 * through MsgBox, which hands the call to the owner form's thread when needed, so Validate can run
 * off the UI thread. Both public methods catch every exception and answer false instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Net;

namespace Fenvivan
{
    /// <summary>
    /// One instance handles one link. Validate and GetInfos share its state through id and
    /// LinkType.
    /// </summary>
    public class LinkParser
    {
        /// <summary>
        /// The raw text from the constructor. Validate parses it and never changes it.
        /// </summary>
        private string link;
        private frmMain owner;

        /// <summary>
        /// Set only by a successful Validate. It holds an 11-character video id, the 18 characters
        /// after "list=", the 22 characters after "list=UU", or a user name of up to 20 letters and
        /// digits.
        /// </summary>
        private string id;

        /// <summary>
        /// Set by Validate in almost every branch. If Uri.TryCreate fails, it is left as it was.
        /// GetInfos switches on it.
        /// </summary>
        public YoutubeLinkType LinkType { get; set; }
        /// <summary>
        /// Null until GetInfos runs. Each call then replaces it with a new list.
        /// </summary>
        public List<YoutubeVideo> Videos { get; set; }

        public LinkParser(string nLink, frmMain nOwner)
        {
            this.link = nLink;
            this.owner = nOwner;
        }

        /// <summary>
        /// Control.Invoke takes a Delegate, so MsgBox is wrapped in this type to be sent to the
        /// owner's thread.
        /// </summary>
        private delegate DialogResult MsgBoxDelegate(string nText, string nTitle, MessageBoxButtons nButtons, MessageBoxIcon nIcon);
        /// <summary>
        /// Off the UI thread, this calls itself through owner.Invoke. On the UI thread
        /// InvokeRequired is false, so the second call shows the box with the owner as parent and
        /// its result comes back to the first caller.
        /// </summary>
        private DialogResult MsgBox(string nText, string nTitle, MessageBoxButtons nButtons, MessageBoxIcon nIcon)
        {
            if (owner.InvokeRequired)
                return (DialogResult)owner.Invoke(new MsgBoxDelegate(MsgBox), nText, nTitle, nButtons, nIcon);
            else
                return MessageBox.Show(owner, nText, nTitle, nButtons, nIcon);
        }

        public bool Validate()
        {
            try
            {
                Uri uri;
                // A string that is not an absolute URI returns false here without touching
                // LinkType.
                if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
                    return false;
                if ((uri.Scheme != Uri.UriSchemeHttp) && (uri.Scheme != Uri.UriSchemeHttps))
                {
                    LinkType = YoutubeLinkType.None;
                    return false;
                }
                if (Regex.Match(uri.Host, @"^(www\.)?youtube\.com$", RegexOptions.IgnoreCase).Success)
                {
                    if (uri.AbsolutePath == "/watch")
                    {
                        // A list of exactly 18 characters is offered as a playlist, a "UU" list
                        // as the user's uploads. If the offer is declined, the link falls through
                        // to the single-video "v=" parameter.
                        Match m = Regex.Match(uri.Query, "list=[a-z0-9-_]{18}(?![a-z0-9-_])", RegexOptions.IgnoreCase);
                        if (m.Success)
                        {
                            if (MsgBox("This video is part of a playlist,\r\ndo you wish to download the whole playlist ?", "Download Playlist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                id = m.Value.Substring(5);
                                LinkType = YoutubeLinkType.Playlist;
                                return true;
                            }
                        }
                        // Substring(7) strips "list=UU" as well as "list=", so id keeps only the
                        // 22 characters after the prefix. That value is then used as a user name
                        // in the uploads feed URL.
                        m = Regex.Match(uri.Query, "list=UU[a-z0-9_-]{22}(?![a-z0-9-_])", RegexOptions.IgnoreCase);
                        if (m.Success)
                        {
                            if (MsgBox("This video is part of a playlist,\r\ndo you wish to download the whole playlist ?", "Download Playlist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                id = m.Value.Substring(7);
                                LinkType = YoutubeLinkType.User;
                                return true;
                            }
                        }
                        // There is no lookahead here, unlike the list patterns. Only the first 11
                        // id characters after "v=" are taken, and anything after them is ignored.
                        // Substring(2) drops "v=".
                        m = Regex.Match(uri.Query, "v=[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                        if (!m.Success)
                        {
                            LinkType = YoutubeLinkType.None;
                            return false;
                        }
                        id = m.Value.Substring(2);
                        LinkType = YoutubeLinkType.Normal;
                        return true;
                    }
                    if (uri.AbsolutePath.StartsWith("/embed/"))
                    {
                        // Uses the last path segment. For "/embed/abcdefghijk" the segments are
                        // "/", "embed/" and "abcdefghijk", and the anchored pattern takes the
                        // first 11 characters.
                        Match m = Regex.Match(uri.Segments[uri.Segments.Length - 1], "^[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                        if (!m.Success)
                        {
                            LinkType = YoutubeLinkType.None;
                            return false;
                        }
                        id = m.Value;
                        LinkType = YoutubeLinkType.Normal;
                        return true;
                    }
                    if (uri.AbsolutePath.StartsWith("/v/"))
                    {
                        Match m = Regex.Match(uri.Segments[uri.Segments.Length - 1], "^[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                        if (!m.Success)
                        {
                            LinkType = YoutubeLinkType.None;
                            return false;
                        }
                        id = m.Value;
                        LinkType = YoutubeLinkType.Normal;
                        return true;
                    }
                    // A direct playlist page needs no confirmation, but the id must be exactly 18
                    // characters, as in the watch branch.
                    if (uri.AbsolutePath == "/playlist")
                    {
                        Match m = Regex.Match(uri.Query, "list=[a-z0-9-_]{18}(?![a-z0-9-_])", RegexOptions.IgnoreCase);
                        if (!m.Success)
                        {
                            LinkType = YoutubeLinkType.None;
                            return false;
                        }
                        id = m.Value.Substring(5);
                        LinkType = YoutubeLinkType.Playlist;
                        return true;
                    }
                    if (uri.AbsolutePath.StartsWith("/user/"))
                    {
                        // For "/user/Name/" the last segment is "Name/". The pattern stops before
                        // the slash, so id is "Name".
                        Match m = Regex.Match(uri.Segments[uri.Segments.Length - 1], "^[a-z0-9]{1,20}", RegexOptions.IgnoreCase);
                        if (!m.Success)
                        {
                            LinkType = YoutubeLinkType.None;
                            return false;
                        }
                        id = m.Value;
                        LinkType = YoutubeLinkType.User;
                        return true;
                    }

                    LinkType = YoutubeLinkType.None;
                    return false;
                }
                else if (Regex.Match(uri.Host, @"^(www\.)?youtu\.be$", RegexOptions.IgnoreCase).Success)
                {
                    // PathAndQuery always begins with "/", so the pattern anchors on it and
                    // Substring(1) removes it, leaving the 11-character id.
                    Match m = Regex.Match(uri.PathAndQuery, "^/[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                    if (!m.Success)
                    {
                        LinkType = YoutubeLinkType.None;
                        return false;
                    }
                    id = m.Value.Substring(1);
                    LinkType = YoutubeLinkType.Normal;
                    return true;
                }
                else if (Regex.Match(uri.Host, @"^(www\.)?youtube\.googleapis\.com$", RegexOptions.IgnoreCase).Success)
                {
                    // Uses the same last-segment rule as the /v/ and /embed/ paths.
                    Match m = Regex.Match(uri.Segments[uri.Segments.Length - 1], "^[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                    if (!m.Success)
                    {
                        LinkType = YoutubeLinkType.None;
                        return false;
                    }
                    id = m.Value;
                    LinkType = YoutubeLinkType.Normal;
                    return true;
                }
                
                LinkType = YoutubeLinkType.None;
                return false;
            }
            catch
            {
                // Exceptions such as a failed Invoke while asking the user end up here and count
                // as an invalid link.
                LinkType = YoutubeLinkType.None;
                return false;
            }
        }

        /// <summary>
        /// Returns true when the feed for the current LinkType has been read. A network error, a
        /// missing element (null dereference) or a bad duration inside the try returns false. In
        /// that case Videos may already hold entries taken from earlier pages.
        /// </summary>
        public bool GetInfos()
        {
            try
            {
                using WebClient wc = new WebClient();
                // With a null Proxy, WebClient connects directly and does not use the system proxy
                // settings.
                wc.Proxy = null;
                // Created before the switch, so even the default case leaves an empty list rather
                // than null.
                Videos = new List<YoutubeVideo>();

                switch (LinkType)
                {
                    case YoutubeLinkType.Normal:
                        {
                            XmlDocument xd = new XmlDocument();
                            // A null resolver keeps the loaded XML from fetching external DTDs or
                            // entities.
                            xd.XmlResolver = null;
                            // DownloadString decodes the response with this encoding, so non-ASCII
                            // titles come through intact.
                            wc.Encoding = Encoding.UTF8;
                            xd.LoadXml(wc.DownloadString(String.Format("http://gdata.youtube.com/feeds/api/videos/{0}", id)));

                            XmlNamespaceManager ns = new XmlNamespaceManager(xd.NameTable);
                            // XPath cannot match elements in a default namespace without a prefix,
                            // so "x" and "yt" are mapped and used in every query below.
                            ns.AddNamespace("x", "http://www.w3.org/2005/Atom");
                            ns.AddNamespace("yt", "http://gdata.youtube.com/schemas/2007");

                            // These queries take the first title and the first name element found
                            // in document order.
                            string nTitle = xd.SelectSingleNode(".//x:title", ns).InnerText;
                            string nArtist = xd.SelectSingleNode(".//x:name", ns).InnerText;
                            // Keeps the author name, because nArtist may be overwritten by the
                            // title split below.
                            string nName = nArtist;
                            // Only the first dash splits the title. For "Artist - Song - Live",
                            // Split gives "Artist " (7 chars); Substring(7) is "- Song - Live",
                            // and Substring(1) plus Trim leave "Song - Live" with artist "Artist".
                            // A title starting with "-" gives an empty artist.
                            if (Properties.Settings.Default.ParseArtistAndTitle && nTitle.Contains('-')) 
                            {
                                nArtist = nTitle.Split('-')[0].Trim();
                                nTitle = nTitle.Substring(nTitle.Split('-')[0].Length).Trim().Substring(1).Trim();
                            }
                            // The link is rebuilt from id as a watch URL. The duration comes from
                            // the "seconds" attribute of yt:duration.
                            Videos.Add(new YoutubeVideo(
                                id,
                                String.Format("http://youtube.com/watch?v={0}", id),
                                nTitle,
                                nArtist,
                                nName,
                                int.Parse(xd.SelectSingleNode(".//yt:duration", ns).Attributes["seconds"].Value)));

                            return true;
                        }

                    case YoutubeLinkType.Playlist:
                        {
                            wc.Encoding = Encoding.UTF8;
                            // The feed comes in pages; each page but the last links to the next.
                            string nFeed = String.Format("http://gdata.youtube.com/feeds/api/playlists/{0}", id);
                            // Each pass loads one page and appends its usable entries to Videos.
                            while (nFeed != null)
                            {
                                XmlDocument xd = new XmlDocument();
                                xd.XmlResolver = null;
                                xd.LoadXml(wc.DownloadString(nFeed));

                                XmlNamespaceManager ns = new XmlNamespaceManager(xd.NameTable);
                                ns.AddNamespace("x", "http://www.w3.org/2005/Atom");
                                ns.AddNamespace("yt", "http://gdata.youtube.com/schemas/2007");

                                XmlNodeList nl = xd.SelectNodes(".//x:entry", ns);
                                // A page with no entries counts as failure. A feed whose entries are
                                // all skipped below still returns true, with an empty Videos list.
                                if (nl.Count == 0) return false;
                                foreach (XmlNode xn in nl)
                                {
                                    // Every entry must have an alternate link with an href, or the
                                    // null dereference ends the whole call with false.
                                    string nLink = xn.SelectSingleNode(".//x:link[@rel='alternate']", ns).Attributes["href"].Value;
                                    string nID = Functions.IDFromLink(nLink);
                                    // Entries whose link gives an empty id are skipped silently
                                    // and do not make the call fail.
                                    if (nID != string.Empty)
                                    {
                                        string nTitle = xn.SelectSingleNode(".//x:title", ns).InnerText;
                                        string nArtist = xn.SelectSingleNode(".//x:name", ns).InnerText;
                                        string nName = nArtist;
                                        if (Properties.Settings.Default.ParseArtistAndTitle && nTitle.Contains('-'))
                                        {
                                            nArtist = nTitle.Split('-')[0].Trim();
                                            nTitle = nTitle.Substring(nTitle.Split('-')[0].Length).Trim().Substring(1).Trim();
                                        }
                                        Videos.Add(new YoutubeVideo(
                                            nID,
                                            nLink,
                                            nTitle,
                                            nArtist,
                                            nName,
                                            int.Parse(xn.SelectSingleNode(".//yt:duration", ns).Attributes["seconds"].Value)));
                                    }
                                }

                                // The next-page link is looked up only on the feed root, not
                                // inside entries, and its href is used as the next URL unchanged.
                                XmlNode nNext = xd.SelectSingleNode("/x:feed/x:link[@rel='next']", ns);
                                nFeed = (nNext == null) ? null : nNext.Attributes["href"].Value;
                            }

                            return true;
                        }

                    // Follows the same paging and entry rules as the playlist case, but reads the
                    // user's uploads feed built from id.
                    case YoutubeLinkType.User:
                        {
                            wc.Encoding = Encoding.UTF8;
                            // The feed comes in pages; each page but the last links to the next.
                            string nFeed = String.Format("http://gdata.youtube.com/feeds/api/users/{0}/uploads", id);
                            while (nFeed != null)
                            {
                                XmlDocument xd = new XmlDocument();
                                xd.XmlResolver = null;
                                xd.LoadXml(wc.DownloadString(nFeed));

                                XmlNamespaceManager ns = new XmlNamespaceManager(xd.NameTable);
                                ns.AddNamespace("x", "http://www.w3.org/2005/Atom");
                                ns.AddNamespace("yt", "http://gdata.youtube.com/schemas/2007");

                                XmlNodeList nl = xd.SelectNodes(".//x:entry", ns);
                                // As in the playlist case, an empty page ends the call with false,
                                // even after earlier pages have filled Videos.
                                if (nl.Count == 0) return false;
                                foreach (XmlNode xn in nl)
                                {
                                    string nLink = xn.SelectSingleNode(".//x:link[@rel='alternate']", ns).Attributes["href"].Value;
                                    string nID = Functions.IDFromLink(nLink);
                                    if (nID != string.Empty)
                                    {
                                        string nTitle = xn.SelectSingleNode(".//x:title", ns).InnerText;
                                        string nArtist = xn.SelectSingleNode(".//x:name", ns).InnerText;
                                        string nName = nArtist;
                                        if (Properties.Settings.Default.ParseArtistAndTitle && nTitle.Contains('-'))
                                        {
                                            nArtist = nTitle.Split('-')[0].Trim();
                                            nTitle = nTitle.Substring(nTitle.Split('-')[0].Length).Trim().Substring(1).Trim();
                                        }
                                        Videos.Add(new YoutubeVideo(
                                            nID,
                                            nLink,
                                            nTitle,
                                            nArtist,
                                            nName,
                                            int.Parse(xn.SelectSingleNode(".//yt:duration", ns).Attributes["seconds"].Value)));
                                    }
                                }

                                XmlNode nNext = xd.SelectSingleNode("/x:feed/x:link[@rel='next']", ns);
                                nFeed = (nNext == null) ? null : nNext.Attributes["href"].Value;
                            }

                            return true;
                        }

                    // None, or a link that failed validation, returns false without any network
                    // request.
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
