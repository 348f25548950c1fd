/*
 * A search window that queries the YouTube GData video feed on a background thread. It fills the
 * results list with up to 15 entries per page. Search and ShowMore each clear the list and start a
 * new thread that runs Add. The form fields currentQuery, SearchIndex and searchThread are shared
 * with those threads. Add checks that it is still the latest thread before it touches the list. A
 * full page of 15 adds a "Show More" row, which moves SearchIndex ahead by one page.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace Fenvivan {
    public partial class frmSearch : Form {
        frmMain mainForm;

        /// <summary>
        /// The worker lambdas read this field when they run, and ShowMore reuses it to fetch the
        /// next page of the same query.
        /// </summary>
        string currentQuery = "";

        /// <summary>
        /// 0 means the first page and sends no start-index parameter. Other values are passed to
        /// the feed as the 1-based start index.
        /// </summary>
        int SearchIndex = 0;

        // The latest search's thread; an older one that is still running leaves the list alone.
        Thread searchThread;

        public frmSearch(frmMain pMainForm) {
            InitializeComponent();

            mainForm = pMainForm;
        }

        private void btnSearch_Click(object sender, EventArgs e) {
            Search();
		}

		private void Search() {
			// Whitespace-only input is ignored, and the current results are left as they are.
			if(txtSearch.Text.Trim() != string.Empty) {
				SearchIndex = 0;
				youtubeSearchListview1.Clear();
				youtubeSearchListview1.BackMessage = "Searching ...";
				currentQuery = txtSearch.Text;
				(searchThread = new Thread(() => {
					Add(currentQuery);
				}) { IsBackground = true }).Start();
			}
		}

        #region Search

        private void Add(string s) {
            try {
                System.Net.WebClient wc = new System.Net.WebClient();
                wc.Proxy = null;

                // The query is escaped and limited to 15 results. For example, after one ShowMore,
                // SearchIndex 16 adds "&start-index=16".
                string queryurl = @"http://gdata.youtube.com/feeds/api/videos?q=" + Uri.EscapeDataString(s) + (SearchIndex == 0 ? "" :
                                    "&start-index=" + SearchIndex) + "&max-results=15&v=2";
                string response = wc.DownloadString(new Uri(queryurl));

                XmlDocument xnd = new XmlDocument();
                // With no resolver, the XML load does not fetch external DTDs or entities.
                xnd.XmlResolver = null;
                xnd.LoadXml(response);
                XmlNamespaceManager xmlns = new XmlNamespaceManager(xnd.NameTable);
                xmlns.AddNamespace("x", "http://www.w3.org/2005/Atom");
                xmlns.AddNamespace("yt", "http://gdata.youtube.com/schemas/2007");
                XmlNodeList list = xnd.SelectNodes("//x:entry", xmlns);

                // The check comes after the download, so a search that was started again meanwhile
                // throws its results away. This check is repeated before each add and before the
                // Show More row.
                if(Thread.CurrentThread != searchThread) return;
                if(list.Count == 0) {
                    youtubeSearchListview1.BackMessage = "No entries found !";
                    return;
                }
                foreach(XmlNode node in list) {
                    string vu = node.SelectSingleNode(".//x:link[@rel='alternate']", xmlns).Attributes["href"].Value;
					string vi = Functions.IDFromLink(vu);
					// Entries whose link gives an empty ID are skipped.
					if(vi != string.Empty) {
						string vt = node.SelectSingleNode(".//x:title", xmlns).InnerText;
						string va = node.SelectSingleNode(".//x:name", xmlns).InnerText;

						// Save the original artist
						// Author name of "HollywoodMovies" would return "Movies" as the artist (when the {title} is {override_artist} - {new_title})
						string oa = va;

						// Test if the title contains a dash
						if(Properties.Settings.Default.ParseArtistAndTitle && vt.Contains('-')) {
							// Parse the artist and title
							va = vt.Split('-')[0].Trim();
							// For "A - B - C", the artist becomes "A". The title is "- B - C"
							// after trimming and becomes "B - C" after the leading dash is
							// dropped, so only the first dash splits.
							vt = vt.Substring(vt.Split('-')[0].Length).Trim().Substring(1).Trim();
						}

						// The duration comes from the yt:duration seconds attribute. A missing
						// node or a non-integer value throws and ends up in the catch below.
						YoutubeVideo yv = new YoutubeVideo(vi, vu, vt, va, oa, int.Parse(node.SelectSingleNode(".//yt:duration", xmlns).Attributes["seconds"].Value));
						// The cover is fetched on this worker thread, before the latest-thread
						// check and before the list add.
						yv.GetCover();
						if(Thread.CurrentThread != searchThread) return;
						youtubeSearchListview1.Add(yv, mainForm);
					}
				}
				// Only a full page of 15 gets a Show More row, because a shorter page is taken as
				// the last one.
				if(list.Count >= 15 && Thread.CurrentThread == searchThread) {
					youtubeSearchListview1.AddShowMore();
				}
			}
			catch {
				// Any failure, whether network, XML or a missing node, resets paging and shows an
				// error. A thread that is no longer the latest exits without touching the list.
				if(Thread.CurrentThread != searchThread) return;
				SearchIndex = 0;
				youtubeSearchListview1.Clear();
				youtubeSearchListview1.BackMessage = "Unknown search error";
			}
		}

		#endregion

        private void txtSearch_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyData == Keys.Return) {
                // Suppressing the key press stops the Enter from also reaching the inner text box.
                e.SuppressKeyPress = true;
                Search();
            }
        }

        private void frmSearch_Load(object sender, EventArgs e) {
			this.ActiveControl = txtSearch;
			// The mouse wheel over the text box, the button, the list or the form all scroll the
			// result list.
			txtSearch.MouseWheel += youtubeSearchListview1.control_MouseWheel;
			btnSearch.MouseWheel += youtubeSearchListview1.control_MouseWheel;
			youtubeSearchListview1.MouseWheel += youtubeSearchListview1.control_MouseWheel;
			MouseWheel += youtubeSearchListview1.control_MouseWheel;
			youtubeSearchListview1.ShowMore += youtubeSearchListview1_ShowMore;
        }

        private void youtubeSearchListview1_ShowMore(object sender, EventArgs e) {
            // This moves to the next page of 15. From the first page, 0 is treated as 1, giving
            // 16, and the page after that is 31.
            SearchIndex = (SearchIndex == 0 ? 1 : SearchIndex) + 15;
            youtubeSearchListview1.Clear();
            youtubeSearchListview1.Focus();
            youtubeSearchListview1.BackMessage = "Searching ...";
            (searchThread = new Thread(() => { Add(currentQuery); }) { IsBackground = true }).Start();
        }

        private void frmSearch_Resize(object sender, EventArgs e) {
            // The button is kept 12 px from the right edge. The text box starts at x 12, so a
            // width of button X - 18 leaves a 6 px gap. For example, a width of 650 with a 75 px
            // button gives X 563 and a text box width of 545.
            btnSearch.Location = new Point(ClientSize.Width - btnSearch.Width - 12, btnSearch.Location.Y);
            txtSearch.Size = new Size(btnSearch.Location.X - 18, txtSearch.Height);
        }
    }

	/// <summary>
	/// Describes one downloadable format of a video. Its string fields are compared literally by
	/// the computed properties below.
	/// </summary>
	public class YoutubeVideoQuality {
		public int itag { get; set; }
		public string Resolution { get; set; }
		public string DefaultContainer { get; set; }
		public string VideoResolution { get; set; }
		public string VideoEncoding { get; set; }
		public string VideoProfile { get; set; }
		public string VideoBitrate { get; set; }

		public string AudioEncoding { get; set; }
		public string AudioBitrate { get; set; }
		/// <summary>
		/// " kbit/s" is appended unless the bitrate is the literal "N/A", which is returned
		/// unchanged.
		/// </summary>
		public string AudioBitrateString {
			get {
				if(AudioBitrate == "N/A") {
					return "N/A";
				}
				else {
					return AudioBitrate + " kbit/s";
				}
			}
		}

		public string URL {
			get;
			set;
		}

		public int Size { get; set; }

		public bool Is3D {
			get {
				return this.VideoProfile == "3D";
			}
		}

		public bool IsHD {
			get {
				// Only these three exact resolution strings count as HD. Any other value,
				// including null, does not.
				return (this.VideoResolution == "720p" || this.VideoResolution == "1080p" || this.VideoResolution == "3072p");
			}
		}
	}
}
