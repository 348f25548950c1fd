/*
 * Static helpers with no shared state, so each method stands on its own. They check YouTube link
 * shapes and pull the video id out of watch links, format durations and byte counts as display
 * strings, read a remote file's size with a HEAD request, strip characters that are invalid in
 * file names, open a target with the platform shell and download raw bytes. YoutubeVideo builds
 * its file names with fixFileName and drops any quality whose getFileSize result is 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Fenvivan
{
    /// <summary>
    /// Provides common functions
    /// </summary>
    class Functions
    {
        #region Youtube-Related
        #region fetch id from link
        /// <summary>
        /// Fetches Id from link
        /// </summary>
        /// <param name="l">Link</param>
        /// <returns>Id</returns>
        public static string IDFromLink(string l)
        {
            // The Uri constructor throws on a relative or malformed link, and nothing here catches
            // it, so callers must pass an absolute URL.
            Uri uri = new Uri(l);
            if (uri.AbsolutePath == "/watch")
            {
                // The match is searched anywhere in the query and takes 11 letters, digits,
                // hyphens or underscores after "v=", so "?feature=x&v=ABCDEFGHIJK" still matches.
                Match match = Regex.Match(uri.Query, @"v=[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                if (!match.Success)
                {
                    return string.Empty;
                }
                // Drops the two characters of "v=" so only the 11-character id remains.
                return match.Value.Substring(2);
            }
            // Only /watch paths yield an id; embed, /v/ and youtu.be links return an empty string
            // even though ValidatePlainYoutubeURL accepts them.
            return string.Empty;
        }
        #endregion
        #region Url Validation
        #region validate Youtube plain url
        /// <summary>
        /// Validates Youtube non-login urls
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public static bool ValidatePlainYoutubeURL(string link)
        {
            // Any exception, including the Uri constructor rejecting the input, ends up as false
            // in the catch below.
            try
            {
                Uri uri = new Uri(link);

                if (!(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    return false;
                }

                if (Regex.Match(uri.Host, @"^(www\.)?youtube\.com$", RegexOptions.IgnoreCase).Success)
                {
                    if (uri.AbsolutePath == "/watch")
                    {
                        Match match = Regex.Match(uri.Query, @"v=[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                        if (!match.Success)
                        {
                            return false;
                        }

                        return true;
                    }
                    else if (uri.AbsolutePath.StartsWith("/embed/"))
                    {
                        // The last path segment must begin with 11 id characters, so
                        // "/embed/ABCDEFGHIJK" passes; anything may follow those 11.
                        Match match = Regex.Match(uri.Segments[uri.Segments.Length - 1], @"^[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                        if (!match.Success)
                        {
                            return false;
                        }

                        return true;
                    }
                    else if (uri.AbsolutePath.StartsWith("/v/"))
                    {
                        Match match = Regex.Match(uri.Segments[uri.Segments.Length - 1], @"^[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                        if (!match.Success)
                        {
                            return false;
                        }

                        return true;
                    }

                    // Other paths on youtube.com are rejected.
                    return false;
                }
                else if (Regex.Match(uri.Host, @"^(www\.)?youtu\.be$", RegexOptions.IgnoreCase).Success)
                {
                    Match match = Regex.Match(uri.PathAndQuery, @"^/[a-z0-9-_]{11}", RegexOptions.IgnoreCase);
                    if (!match.Success)
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            } catch
            {
                return false;
            }
        }
        #endregion
        #endregion
        #endregion
        #region Parse seconds into minutes
        /// <summary>
        /// Parses seconds of a song into displayable form
        /// </summary>
        /// <param name="totalseconds">Length in seconds</param>
        /// <returns>string</returns>
        public static string ParseSeconds(int totalseconds)
        {
            // For example, 3725 gives 1 hour, 2 minutes and 5 seconds.
            int hours = totalseconds / 60 / 60;
            // Whole hours are removed before the minutes are counted, so minutes stays in 0–59.
            int minutes = totalseconds / 60 - (hours * 60);
            int seconds = totalseconds - (hours * 60 * 60) - (minutes * 60);

            // The seconds are zero-padded, and the minutes too once there are hours, so 3725
            // prints as "1:02:05", while 65 prints as "1:05".
            if (hours == 0)
            {
                if (seconds == 0)
                {
                    return minutes.ToString() + ":00";
                }
                else
                {
                    if (seconds < 10)
                    {
                        return minutes.ToString() + ":0" + seconds.ToString();
                    }
                    else
                    {
                        return minutes.ToString() + ":" + seconds.ToString();
                    }
                }
            }
            else
            {
                if (seconds == 0)
                {
                    // "00" pads the minutes to two digits only in the hour branches.
                    return hours.ToString() + ":" + minutes.ToString("00") + ":00";
                }
                else
                {
                    if (seconds < 10)
                    {
                        return hours.ToString() + ":" + minutes.ToString("00") + ":0" + seconds.ToString();
                    }
                    else
                    {
                        return hours.ToString() + ":" + minutes.ToString("00") + ":" + seconds.ToString();
                    }
                }
            }
        }
        #endregion
        #region Get file size
        /// <summary>
        /// Gets the filesize of a single item
        /// </summary>
        /// <param name="url">URL of the item</param>
        /// <returns>File size</returns>
        public static int getFileSize(string url)
        {
            try
            {
                int filesize = 0;
                // A malformed URL throws here, and the catch turns that into 0.
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
                // HEAD asks only for headers, so the body is not downloaded.
                req.Method = "HEAD";
                HttpWebResponse webresp = (HttpWebResponse)req.GetResponse();
                // A missing or non-numeric header, or a length above int.MaxValue, fails to parse
                // and leaves filesize at 0, the same value used for failure.
                int.TryParse(webresp.Headers["Content-Length"], out filesize);
                webresp.Close();
                return filesize;
            }
            catch
            {
                // Callers must read 0 as "size unknown"; it is not a real empty file.
                return 0;
            }
        }
        #endregion
        #region Convert size to string
        /// <summary>
        /// Parses size of a single item into displayable data size
        /// </summary>
        /// <param name="size">File size</param>
        /// <returns>String</returns>
        public static string sizeToString(int size)
        {
            float flsize = size;
            // Each threshold is strictly greater-than, so exactly 1000 stays in bytes and prints
            // as 1000 with the "F" format and " B".
            if (flsize > 1000)
            {
                if (flsize > 1000000)
                {
                    if (flsize > 1000000000)
                    {
                        // Sizes are converted in steps of 1000, not 1024; for example, 1500000000
                        // becomes 1.5 and prints with the culture's default "F" decimals, e.g.
                        // "1.50 GB".
                        return ((decimal)(flsize / 1000 / 1000 / 1000)).ToString("F") + " GB";
                    }
                    else
                    {
                        return ((decimal)(flsize / 1000 / 1000)).ToString("F") + " MB";
                    }
                }
                else
                {
                    // For example, 1500 becomes 1.5, printed as "1.50 kB" under a culture with two
                    // default decimal places.
                    return ((decimal)(flsize / 1000)).ToString("F") + " kB";
                }
            }
            else
            {
                return flsize.ToString("F") + " B";
            }
        }
        #endregion
        #region Convert size to string
        /// <summary>
        /// Parses size of a single item into displayable data size
        /// </summary>
        /// <param name="size">File size</param>
        /// <returns>String</returns>
        public static string sizeToString(decimal size)
        {
            // This overload does the same scaling as the int one, but in decimal throughout, with
            // no float step.
            if (size > 1000)
            {
                if (size > 1000000)
                {
                    if (size > 1000000000)
                    {
                        return (size / 1000 / 1000 / 1000).ToString("F") + " GB";
                    }
                    else
                    {
                        return (size / 1000 / 1000).ToString("F") + " MB";
                    }
                }
                else
                {
                    return (size / 1000).ToString("F") + " kB";
                }
            }
            else
            {
                return size.ToString("F") + " B";
            }
        }
        #endregion
        #region Convert size to string
        /// <summary>
        /// Parses size of a single item into displayable data size
        /// </summary>
        /// <param name="size">File size</param>
        /// <returns>String</returns>
        public static string sizeToString(long size)
        {
            // A long is converted to float first, so very large sizes keep only about seven
            // significant digits before scaling.
            float flsize = size;
            if (flsize > 1000)
            {
                if (flsize > 1000000)
                {
                    if (flsize > 1000000000)
                    {
                        return ((decimal)(flsize / 1000 / 1000 / 1000)).ToString("F") + " GB";
                    }
                    else
                    {
                        return ((decimal)(flsize / 1000 / 1000)).ToString("F") + " MB";
                    }
                }
                else
                {
                    return ((decimal)(flsize / 1000)).ToString("F") + " kB";
                }
            }
            else
            {
                return flsize.ToString("F") + " B";
            }
        }
        #endregion
        #region Fix invalid file names
        /// <summary>
        /// Removes any invalid characters from a file name
        /// </summary>
        /// <param name="pFilename">The file name</param>
        /// <returns>String</returns>
        public static string fixFileName(string pFilename)
        {
            // An empty or fully invalid name gives an empty string; a null name throws on the
            // Length read below.
            string result = string.Empty;
            for (int i = 0; i < pFilename.Length; i++)
            {
                // Each character is checked against the platform's invalid file-name set and kept
                // only if it is absent.
                if (!Path.GetInvalidFileNameChars().Contains(pFilename[i]))
                {
                    result += pFilename[i];
                }
            }
            return result;
        }
        #endregion
        #region Open with the shell
        /// <summary>
        /// Opens a folder or an address with the shell. Mono on Linux does not hand these to
        /// xdg-open, so there xdg-open is started directly.
        /// </summary>
        public static void OpenWithShell(string target)
        {
            // On Unix the target is wrapped in double quotes so that paths with spaces reach
            // xdg-open as one argument.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + target + "\"") { UseShellExecute = false });
            else
                Process.Start(target);
        }
        #endregion
        #region downloadBytes
        /// <summary>
        /// Gets image as byte array
        /// </summary>
        public static byte[] imageLinkToByteArray(string imgLink)
        {
            // Exceptions from the download propagate to the caller, and the using block disposes
            // the WebClient on both success and failure.
            using (var wc = new WebClient())
                return wc.DownloadData(imgLink);
        }
        #endregion

    }
}
