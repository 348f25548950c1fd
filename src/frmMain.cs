/*
 * The main window queues video links from the clipboard and from dropped or loaded .ytb files, and
 * hands downloads to the list view. AddNow starts a background thread for each batch that runs
 * Add: LinkParser checks and expands the link, then each video goes through AddVideo, which
 * fetches the cover off the UI thread and moves the list insert onto it. StartDownload disables
 * the Download button and subscribes a single completion handler, which can add finished files to
 * iTunes, play a sound, open the output folder and re-enable the button. lblStatusText,
 * btnDownloadEnabled and MsgBox marshal through Invoke, so background threads and events can touch
 * the UI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Linq;
using System.Diagnostics;
using System.Media;

namespace Fenvivan
{
    public partial class frmMain : Form
    {
        public ManualResetEvent manReset = null;
        /// <summary>
        /// Lets MsgBox call itself again on the UI thread with its four arguments and hand the
        /// DialogResult back to a background caller.
        /// </summary>
        private delegate DialogResult MsgBoxDelegate(string nText, string nTitle, MessageBoxButtons nButtons, MessageBoxIcon nIcon);
 
        public frmMain()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns at once: the link text is parsed and added on a new thread, so network lookups
        /// do not freeze the window. It writes lblStatus directly, so it must be called on the UI
        /// thread, as every caller in this form does.
        /// </summary>
        public void AddNow(string s)
        {
            this.lblStatus.Text = "Adding video(s) ...";
            // Background threads do not keep the process alive, so a lookup still running when the
            // window closes does not block the exit.
            Thread addThread = 
                new Thread(() => this.Add(s)) {
                    IsBackground = true
                };
            addThread.Start();
        }

        private delegate void btnDownloadEnabledDelegate(bool state);
        /// <summary>
        /// Enables or disables the Download button from any thread. Off the UI thread it calls
        /// itself again through the button's Invoke, which blocks until the UI thread has set the
        /// state.
        /// </summary>
        private void btnDownloadEnabled(bool state)
        {
            if (this.btnDownload.InvokeRequired)
            {
                btnDownloadEnabledDelegate d = new btnDownloadEnabledDelegate(this.btnDownloadEnabled);
                this.btnDownload.Invoke(d, new object[] { state });
            }
            else
                this.btnDownload.Enabled = state;
        }

        private delegate void lblStatusTextDelegate(string s);
        /// <summary>
        /// Add and the end of a batch run off the UI thread, so the status is set on the
        /// label's thread.
        /// </summary>
        private void lblStatusText(string s)
        {
            if (this.InvokeRequired)
                this.Invoke(new lblStatusTextDelegate(this.lblStatusText), new object[] { s });
            else
                this.lblStatus.Text = s;
        }

        /// <summary>
        /// Runs on the thread started by AddNow. A validation or info failure resets the status,
        /// shows an error through MsgBox and stops before anything is added. Otherwise every video
        /// LinkParser found goes through AddVideo with a cover requested, so one link can add
        /// several items.
        /// </summary>
        public void Add(string s)
        {
            LinkParser lp = new LinkParser(s, this);
            if (!lp.Validate())
            {
                // The status is reset before the message box because MsgBox blocks this thread
                // until the user closes the box.
                this.lblStatusText("Waiting ...");
                this.MsgBox("Invalid youtube url", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (lp.GetInfos() == false)
            {
                this.lblStatusText("Waiting ...");
                this.MsgBox("Could not get the necessary info", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // ReSharper disable LoopCanBeConvertedToQuery
            foreach (YoutubeVideo ytbVideo in lp.Videos)
            {
                // AddVideo skips a video whose ID is already listed, so pasting the same link
                // twice adds it only once.
                this.AddVideo(ytbVideo, true);
            }
            this.lblStatusText("Waiting ...");
            // ReSharper restore LoopCanBeConvertedToQuery
        }

        public void AddVideo(YoutubeVideo pVideo, bool getCover)
        {
            // From an adding thread, the cover is fetched there and the rest runs on the UI
            // thread, where the check and the add below cannot interleave with another thread's.
            if (this.InvokeRequired)
            {
                // Calling again with false keeps the UI thread from fetching the cover a second
                // time.
                if (getCover == true) pVideo.GetCover();
                this.Invoke(new Action(() => this.AddVideo(pVideo, false)));
                return;
            }

            // A video is kept only if no listed item has the same ID. On a UI-thread call, a
            // duplicate returns here before its cover is fetched.
            if (this.youtubeListview1.Items.Where(c => c.Video.ID == pVideo.ID).Count() > 0)
                return;

            if (getCover == true) pVideo.GetCover();
            this.youtubeListview1.Add(pVideo);
            // The item is added before the handler is attached and before StartGetQualities runs,
            // so when a quality failure is raised the handler can find the item that holds this
            // video.
            pVideo.VideoQualityFailed += this.ytbVideo_VideoQualityFailed;

            pVideo.StartGetQualities();
        }

        private void ytbVideo_VideoQualityFailed(YoutubeVideo cVideo, string cDescription)
        {
            // First throws InvalidOperationException when no list item holds cVideo, so this
            // relies on the item still being in the list when the event arrives.
            YoutubeListviewItem item = this.youtubeListview1.Items.First(item1 => item1.Video == cVideo);
            item.SetError(cDescription);
        }

        /// <summary>
        /// Add the clipboard text when Ctrl+V is pressed
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public void control_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control alone, so Ctrl+Shift+V does not match. Clipboard text
            // that is empty or only whitespace is ignored.
            if ((e.KeyCode == Keys.V) && (e.Modifiers == Keys.Control) && (Clipboard.ContainsText() && Clipboard.GetText().Trim() != string.Empty))
            {
                this.AddNow(Clipboard.GetText());
            }
        }

        /// <summary>
        /// . The btn download_ click
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnDownload_Click(object sender, EventArgs e)
        {   
            // Nothing starts unless at least one item is both not yet downloaded and has
            // qualities. For example, with three items, two downloaded and one still without
            // qualities, the method returns here.
            if (youtubeListview1.Items.Count == 0 || youtubeListview1.Items.Where(i => i.Downloaded == false && i.HasQualities == true).Count() == 0)
                return;
            this.StartDownload();
        }

        /// <summary>
        /// . Start the download process
        /// </summary>
        private void StartDownload()
        {
            // Writing the label directly is fine here because StartDownload is only reached from
            // the button click, on the UI thread.
            this.lblStatus.Text = "Downloading ...";
            this.btnDownloadEnabled(false);
            // Removing before adding keeps exactly one subscription across repeated downloads;
            // removing a handler that is not subscribed does nothing. Without this, each run would
            // add another copy, and the iTunes, sound and explorer steps would repeat once per
            // copy.
            this.youtubeListview1.DownloadsCompleted -=
                this.youtubeListview1_YoutubeListViewDownloadsCompleted;
            this.youtubeListview1.DownloadsCompleted +=
                this.youtubeListview1_YoutubeListViewDownloadsCompleted;
            // The Download button stays disabled until the completion handler re-enables it.
            this.youtubeListview1.StartDownloading();
        }

        /// <summary>
        /// . Add downloaded items to itunes library and play a sound
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        private void youtubeListview1_YoutubeListViewDownloadsCompleted(DownloadsCompletedEventArgs e)
        {
            // Status and button changes go through the marshalling helpers, so this works
            // whichever thread raises the event. With zero downloaded items, only the status reset
            // and the re-enable at the end run.
            if (e.DownloadedItems > 0)
            {
                // The iTunes step runs only when the setting is on and IsInstalled reports true,
                // and then only if some item is downloaded but not yet marked AddedToItunes.
                if (Properties.Settings.Default.AddToiTunes == true && iTunesApp.IsInstalled() == true)
                {
                    if (youtubeListview1.Items.Where(checkItem => checkItem.Downloaded && !checkItem.AddedToItunes).Count() > 0)
                    {
                        try
                        {
                            using (var itunesApp = new iTunesApp())
                            {
                                if (Properties.Settings.Default.iTunesNewPlaylist == true)
                                {
                                    // One playlist is created for this completion run, and every
                                    // matching file of the run is added to it.
                                    itunesApp.CreatePlaylist();
                                    // For each pending item, a converted item adds its audio file,
                                    // and an unconverted one adds its video file only when the
                                    // container is "MP4". Other items stay unmarked and are
                                    // offered again after the next run. For example, SavePath
                                    // "C:\Music" with AudioFilename "a.mp3" gives
                                    // "C:\Music\a.mp3".
                                    foreach (YoutubeListviewItem item in youtubeListview1.Items.Where(checkItem => checkItem.Downloaded && !checkItem.AddedToItunes))
                                    {
                                        if (item.ConversionEnabled == true)
                                        {
                                            itunesApp.AddToPlaylist(Properties.Settings.Default.SavePath +
                                                                    "\\" + item.Video.AudioFilename);
                                            // Marking the item keeps a later download run from
                                            // adding the same file again.
                                            item.AddedToItunes = true;
                                        }
                                        else if (item.Video.VideoQuality.DefaultContainer == "MP4")
                                        {
                                            itunesApp.AddToPlaylist(Properties.Settings.Default.SavePath + "\\" +
                                                                    item.Video.VideoFilename);
                                            item.AddedToItunes = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Uses the same selection and path rules as the playlist
                                    // branch, but files go straight to the library through Add.
                                    foreach (YoutubeListviewItem item in youtubeListview1.Items.Where(checkItem => checkItem.Downloaded && !checkItem.AddedToItunes))
                                    {
                                        if (item.ConversionEnabled == true)
                                        {
                                            itunesApp.Add(Properties.Settings.Default.SavePath + "\\" +
                                                          item.Video.AudioFilename);
                                            item.AddedToItunes = true;
                                        }
                                        else if (item.Video.VideoQuality.DefaultContainer == "MP4")
                                        {
                                            itunesApp.Add(Properties.Settings.Default.SavePath + "\\" +
                                                          item.Video.VideoFilename);
                                            item.AddedToItunes = true;
                                        }
                                    }               
                                }
                            }
                        }
                        catch
                        {
                            // Any failure in the iTunes step lands here. Items added before the
                            // failure stay marked, and the sound and explorer steps still run.
                            this.lblStatusText("The iTunes library failed");
                        }
                    }
                }
                try
                {
                    // The relative path resolves against the process's current directory. A
                    // missing or unreadable file throws, and the empty catch ignores it, so the
                    // sound is optional.
                    using (SoundPlayer sP = new SoundPlayer("Sounds/success.wav"))
                    {
                        sP.Play();
                    }
                }
                catch{}
                // Opens SavePath through the shell when the setting asks for it, and only after at
                // least one item was downloaded.
                if (Properties.Settings.Default.OpenInExplorer == true)
                {
                    Functions.OpenWithShell(Properties.Settings.Default.SavePath);
                }
            }
            this.lblStatusText("Waiting ...");
            this.btnDownloadEnabled(true);
        }

        /// <summary>
        /// Cancel all downloads
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnCancelAllDownloads_Click(object sender, EventArgs e)
        {
            // Hands cancellation to the list view; the closing handler makes the same call.
            this.youtubeListview1.CancelDownload();
        }

        private void frmMain_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect. Any other data shows the no-drop cursor and
            // does not raise DragDrop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            } else {
                e.Effect = DragDropEffects.None;   
            }
        }

        private void frmMain_DragDrop(object sender, DragEventArgs e)
        {
            // Each dropped path is handled on its own, and ReadYoutubeFile skips files that are
            // not .ytb.
            string[] files = (string[]) e.Data.GetData(DataFormats.FileDrop);
            // ReSharper disable LoopCanBeConvertedToQuery
            foreach (string f in files)
                // ReSharper restore LoopCanBeConvertedToQuery
                this.ReadYoutubeFile(f);
        }

        /// <summary>
        /// An existing file is read only when its extension is exactly ".ytb"; the comparison is
        /// case-sensitive, so ".YTB" is skipped. Each non-empty line that passes
        /// ValidatePlainYoutubeURL starts its own AddNow thread. A path that does not exist but
        /// starts with "ytb:" is treated as a link, so "ytb:abc" becomes "abc". Any exception is
        /// swallowed.
        /// </summary>
        public void ReadYoutubeFile(string f)
        {
            try
            {
                if (File.Exists(f))
                {
                    if (Path.GetExtension(f) != ".ytb") return;
                    string[] lines = File.ReadAllLines(f);

                    // ReSharper disable LoopCanBeConvertedToQuery
                    foreach (string line in lines)
                    // ReSharper restore LoopCanBeConvertedToQuery
                        if (line != string.Empty && Functions.ValidatePlainYoutubeURL(line))
                        {
                            this.AddNow(line);
                        }
                }
                else
                {
                    if (f.StartsWith("ytb:"))
                    {
                        this.AddNow(f.Substring(4));
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Initialize stuff
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Runs first; when enabled, the check runs on a background thread, so loading goes on
            // without waiting for it.
            this.checkUpdates();

            // set the default song save path - current user home's music direct
            if (Properties.Settings.Default.SavePath.Trim() == string.Empty)
                Properties.Settings.Default.SavePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

            // KeyDown goes to the focused control, and the form does not preview keys, so Ctrl+V
            // is wired onto each control and works whatever has focus.
            this.btnDownload.KeyDown += this.control_KeyDown;
            this.btnOptions.KeyDown += this.control_KeyDown;
            this.btnLoadFromFile.KeyDown += this.control_KeyDown;
            this.btnOpenOutputDirectory.KeyDown += this.control_KeyDown;
            this.btnRemoveDownloadedItems.KeyDown += this.control_KeyDown;
            this.btnSaveToFile.KeyDown += this.control_KeyDown;
            this.btnPaste.KeyDown += this.control_KeyDown;
            this.btnSearch.KeyDown += this.control_KeyDown;
            this.btnAbout.KeyDown += this.control_KeyDown;
            this.KeyDown += this.control_KeyDown;
            this.youtubeListview1.KeyDown += this.control_KeyDown;
            this.btnCancelAllDownloads.KeyDown += this.control_KeyDown;

            // also scroll if controls have focus
            this.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnDownload.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnOptions.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnOpenOutputDirectory.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnSearch.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnSaveToFile.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnLoadFromFile.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnRemoveDownloadedItems.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnPaste.MouseWheel += this.youtubeListview1.control_MouseWheel;
            this.btnAbout.MouseWheel += this.youtubeListview1.control_MouseWheel;
        }
        
        /// <summary>
        /// Runs only when the CheckForUpdates setting is on. The thread is a background thread, so
        /// a slow check does not hold the process open at exit.
        /// </summary>
        private void checkUpdates()
        {
            if (Properties.Settings.Default.CheckForUpdates == true)
            {
                Thread t = new Thread(this.checkUpdatesThread) {IsBackground = true};
                t.Start();
            }
        }
        
        
        /// <summary>
        /// Runs on the background thread, so MsgBox marshals the question to the UI thread and
        /// returns the user's choice here. Only Yes opens the download page through the shell, and
        /// no update means no message.
        /// </summary>
        private void checkUpdatesThread()
        {
            Updater updater = new Updater();
            bool hasUpdate = updater.Check();
            if (hasUpdate == true)
            {
                if (this.MsgBox("There is an update available.\r\nWould you like to navigate to the download page now ?", "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    Functions.OpenWithShell("http://updates.example/");
            }
        }

        /// <summary>
        /// Open the options box
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnOptions_Click(object sender, EventArgs e)
        {
            // The window is modal, so this form takes no input until the options window closes.
            frmOptions Options = new frmOptions();
            Options.ShowDialog();
        }

        /// <summary>
        /// Open the save path with the windows explorer
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnOpenOutputDirectory_Click(object sender, EventArgs e)
        {
            // Uses the current SavePath setting, which Load fills with the user's Music folder
            // when it was blank.
            Functions.OpenWithShell(Properties.Settings.Default.SavePath);
        }

        /// <summary>
        /// Removes each item whose Downloaded flag is set; items not yet downloaded stay in the
        /// list.
        /// </summary>
        private void btnRemoveDownloadedItems_Click(object sender, EventArgs e)
        {
            // ReSharper disable LoopCanBeConvertedToQuery
            foreach (YoutubeListviewItem item in youtubeListview1.Items.Where(item => item.Downloaded))
            {
                item.Remove();
            }
            // ReSharper restore LoopCanBeConvertedToQuery
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it calls itself there through
        /// MsgBoxDelegate and unboxes the DialogResult that Invoke returns, so the caller blocks
        /// until the user answers.
        /// </summary>
        public DialogResult MsgBox(string nText, string nTitle, MessageBoxButtons nButtons, MessageBoxIcon nIcon)
        {
            if (InvokeRequired)
                return (DialogResult)Invoke(new MsgBoxDelegate(MsgBox), new object[] { nText, nTitle, nButtons, nIcon });
            return MessageBox.Show(nText, nTitle, nButtons, nIcon);
        }

        /// <summary>
        /// Save all items to file which are not downloaded yet.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">empty</param>
        private void btnSaveToFile_Click(object sender, EventArgs e)
        {
            // Returns without opening a dialog when the list is empty or every item is downloaded.
            if (youtubeListview1.Items.Where(i => i.Downloaded == false).Count() == 0)
                return;
            // define save settings
            using (SaveFileDialog fDialog = new SaveFileDialog
            {
                OverwritePrompt = true,
                AutoUpgradeEnabled = true,
                Title = "Choose a place to save your file to",
                AddExtension = true,
                DefaultExt = "ytb",
                Filter = "Youtube files (*.ytb)|*.ytb",
                FileName = "Youtube Download List"
            })
            {
                // open save dialog
                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    // StreamWriter replaces any existing file, after OverwritePrompt has asked.
                    // Each pending item's Link goes on its own line, the format ReadYoutubeFile
                    // reads back, where only lines that pass ValidatePlainYoutubeURL are added
                    // again.
                    using (StreamWriter writer = new StreamWriter(fDialog.FileName))
                    {
                        foreach (YoutubeListviewItem item in youtubeListview1.Items.Where(i => i.Downloaded == false))
                        {
                            writer.WriteLine(item.Video.Link);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load fenvivan .ytb files into queue
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">empty</param>
        private void btnLoadFromFile_Click(object sender, EventArgs e)
        {
            // define settings
            using (OpenFileDialog fDialog = new OpenFileDialog
            {
                Title = "Choose a file to load",
                AddExtension = true,
                Multiselect = true,
                DefaultExt = "ytb",
                Filter = "Youtube files (*.ytb)|*.ytb",
                AutoUpgradeEnabled = true
            })
            {
                // open load dialog
                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    // Each chosen file goes through ReadYoutubeFile, which checks the extension
                    // again and adds the links on background threads.
                    foreach (string f in fDialog.FileNames)
                    {
                        this.ReadYoutubeFile(f);
                    }
                }
            }
        }

        /// <summary>
        /// Open the search dialog
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The search window is modeless and gets this form, so it can reach this form while
            // this form stays usable.
            frmSearch fSearch = new frmSearch(this);
            fSearch.Show();
        }

        /// <summary>
        /// Open the about dialog
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            // Modeless, and a new instance on each click, so several About windows can be open at
            // once.
            frmAbout fAbout = new frmAbout();
            fAbout.Show();
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            // Unlike the Ctrl+V path, whitespace-only text is not filtered here before it reaches
            // AddNow.
            if (Clipboard.ContainsText() == true)
            {
                this.AddNow(Clipboard.GetText());
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt and the cancel apply only to user, task manager or unspecified closes.
            // Other reasons, such as a Windows shutdown, skip both.
            if (e.CloseReason == CloseReason.None || e.CloseReason == CloseReason.TaskManagerClosing || e.CloseReason == CloseReason.UserClosing)
            {
                // Any item not yet downloaded counts, including one that never got qualities, and
                // answering No keeps the window open.
                if (youtubeListview1.Items.Where(i => i.Downloaded == false).Count() > 0)
                {
                    if (MessageBox.Show("There are some items you have not downloaded yet.\r\nAre you sure you want to exit ?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        e.Cancel = true;
                }
                // Running downloads are cancelled when the window really closes.
                if (!e.Cancel)
                    this.youtubeListview1.CancelDownload();
            }
        }
    }
}
