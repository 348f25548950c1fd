/*
 * Extracts the audio track from an item's downloaded video by running ffmpeg from the Executables
 * folder on a background thread. It reports what happens through two events, both carrying the
 * item. Convert starts the thread. StartConversion settles any existing output file according to
 * the DuplicateMode setting, builds the command line from the settings and the video's quality,
 * then reads ffmpeg's standard error line by line and turns its duration and time= output into
 * percentages. Cancel kills the running process from another thread, which ends in a non-zero exit
 * and an error status.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Fenvivan
{
    public class ffmpegConverter
    {
        /// <summary>
        /// The item whose Video supplies the file names and audio bitrate; it is handed back in
        /// every event.
        /// </summary>
        private YoutubeListviewItem pItem;
        public event ffmpegProgressChangedEventHandler ProgressChanged;
        public event ffmpegStatusChangedEventHandler StatusChanged;
        /// <summary>
        /// Assigned by StartConversion on the worker thread and read by Cancel from the caller's
        /// thread.
        /// </summary>
        private Process convertProcess;

        public ffmpegConverter(YoutubeListviewItem nItem)
        {
            pItem = nItem;
        }

        public void Cancel()
        {
            // Kill stops ffmpeg itself; it throws once the process has ended or was released,
            // when there is nothing left to stop.
            if (convertProcess != null)
                try { convertProcess.Kill(); } catch { }
        }

        /// <summary>
        /// Returns immediately. Both events are raised on the background thread, so handlers that
        /// touch controls have to marshal to the UI thread.
        /// </summary>
        public void Convert()
        {
            Thread pr = new Thread(StartConversion);
            pr.IsBackground = true;
            pr.Start();
        }

        public void StartConversion()
        {
            if (!File.Exists(Application.StartupPath + "\\Executables\\ffmpeg.exe"))
            {
                if (StatusChanged != null)
                    StatusChanged("ffmpeg executable not found", new ffmpegStatusChangedEventArgs(pItem, true, false));
                return;
            }

            if (File.Exists(Properties.Settings.Default.SavePath + "\\" + pItem.Video.AudioFilename))
            {
                // Overwrite deletes the old file, and Cancel reports an error and stops. Any other
                // mode falls through to the renaming loop below.
                switch ((DuplicateMode)Properties.Settings.Default.DuplicateMode)
                {
                    case DuplicateMode.Overwrite:
                        File.Delete(Properties.Settings.Default.SavePath + "\\" + pItem.Video.AudioFilename);
                        break;
                    case DuplicateMode.Cancel:
                        if (StatusChanged != null)
                            StatusChanged("Audio file already exists", new ffmpegStatusChangedEventArgs(pItem, true, false));
                        return;
                }
                // Appends _1, _2 and so on to the original plain name, not to the previous
                // attempt, until AudioFilename names no existing file. After Overwrite the file is
                // gone, so the loop does not run.
                int addInt = 1;
                String inputString = pItem.Video.AudioFilenamePlain;
                while (File.Exists(Properties.Settings.Default.SavePath + "\\" + pItem.Video.AudioFilename))
                {
                    pItem.Video.AudioFilenamePlain = inputString + "_" + addInt.ToString();
                    addInt++;
                }
            }

            bool hasExecuted = false;

            using (convertProcess = new Process())
            {
                convertProcess.StartInfo.FileName = Application.StartupPath + "\\Executables\\ffmpeg";
                convertProcess.StartInfo.UseShellExecute = false;
                // -vn drops the video, output is 44.1 kHz stereo, and the bitrate comes from the
                // video quality. AudioFormat M4A selects the AAC encoder and anything else MP3. -y
                // lets ffmpeg overwrite.
                convertProcess.StartInfo.Arguments = "-i \"" + EscapeArgument(Properties.Settings.Default.SavePath + "\\" + pItem.Video.VideoFilename) + "\" -vn -ar 44100 -ac 2 -ab " + pItem.Video.VideoQuality.AudioBitrate + "k -acodec " + (((AudioFormats)Properties.Settings.Default.AudioFormat == AudioFormats.M4A) ? "libvo_aacenc" : "libmp3lame") + " -y \"" + EscapeArgument(Properties.Settings.Default.SavePath + "\\" + pItem.Video.AudioFilename) + "\"";
                // ffmpeg writes its log and progress to standard error, which is the only stream
                // read here.
                convertProcess.StartInfo.RedirectStandardError = true;
                convertProcess.StartInfo.CreateNoWindow = true;

                if (!convertProcess.Start())
                {
                    if (StatusChanged != null)
                        StatusChanged("Could not start ffmpeg process", new ffmpegStatusChangedEventArgs(pItem, true, false));
                    return;
                }

                using (StreamReader conversion = convertProcess.StandardError)
                {
                    String line = string.Empty;
                    bool durationDone = false;
                    double durationSeconds = 0;
                    while ((line = conversion.ReadLine()) != null)
                    {
                        if (!durationDone)
                        {
                            // Captures the HH:MM:SS.cc duration from ffmpeg's input header; for
                            // example, Duration: 00:03:25.50 gives 205.5 seconds. Once a non-zero
                            // value is found, later lines are not searched for it.
                            Match durationMatch = Regex.Match(line, @"duration: ([0-9]{2}:[0-9]{2}:[0-9]{2}.[0-9]{2})", RegexOptions.IgnoreCase);
                            if (durationMatch.Success)
                            {
                                durationSeconds = stringToSeconds(durationMatch.Groups[1].Value);
                                if (durationSeconds != 0)
                                    durationDone = true;
                            }
                        }


                        // This banner marks the start of encoding. When no duration was found, a
                        // single progress event without a percentage is raised, and no percentages
                        // follow.
                        if (!hasExecuted && line.Contains("Press [q] to stop, [?] for help"))
                        {
                            hasExecuted = true;
                            if (!durationDone)
                            {
                                if (ProgressChanged != null)
                                    ProgressChanged(this, new ffmpegProgressChangedEventArgs(pItem));
                            }
                        }

                        if (durationDone)
                        {
                            if (hasExecuted)
                            {
                                // The percentage is elapsed time over duration, truncated:
                                // time=00:01:42.75 of 205.5 seconds gives 50. A zero time is
                                // skipped.
                                Match stateMatch = Regex.Match(line, @"time=([0-9]{2}:[0-9]{2}:[0-9]{2}.[0-9]{2})", RegexOptions.IgnoreCase);
                                if (stateMatch.Success)
                                {
                                    double currentConversion = 0;
                                    if ((currentConversion = stringToSeconds(stateMatch.Groups[1].Value)) != 0)
                                    {
                                        var returnValue = (int)((currentConversion / durationSeconds) * 100);
                                        if (ProgressChanged != null)
                                            ProgressChanged(this, new ffmpegProgressChangedEventArgs(pItem, returnValue));
                                    }
                                }
                                else
                                {
                                    // A line without time= after encoding started raises a
                                    // non-error status flagged as unknown conversion. Here the
                                    // first argument is the converter itself, while error statuses
                                    // pass a message string.
                                    if (StatusChanged != null)
                                        StatusChanged(this, new ffmpegStatusChangedEventArgs(pItem, false, true));
                                }
                            }
                        }
                    }
                }

                // A killed or failed ffmpeg ends with a non-zero code and did not finish the file.
                convertProcess.WaitForExit();
                if (convertProcess.ExitCode != 0)
                    hasExecuted = false;
            }

            // Without the banner ffmpeg never reached encoding, and with a non-zero exit it did not
            // finish; either counts as an error.
            if (!hasExecuted)
            {
                if (StatusChanged != null)
                    StatusChanged("Conversion process did not execute", new ffmpegStatusChangedEventArgs(pItem, true, false));
                return;
            }

            // Success is reported with neither flag set.
            if (StatusChanged != null)
                StatusChanged(this, new ffmpegStatusChangedEventArgs(pItem, false, false));
        }

        /// <summary>
        /// Strips double quotes so a path cannot end the quoted argument it is placed in; null
        /// becomes empty.
        /// </summary>
        private static String EscapeArgument(String value)
        {
            return value == null ? string.Empty : value.Replace("\"", string.Empty);
        }

        /// <summary>
        /// Returns 0 for anything other than three colon-separated numbers, and callers treat 0 as
        /// no value. Seconds are parsed with the invariant culture, so 25.50 reads the same under
        /// any locale; for example, 01:02:03.50 gives 3723.5.
        /// </summary>
        private double stringToSeconds(String input)
        {
            String[] splitted = input.Split(':');
            if (splitted.Length != 3)
                return 0;

            int hours = 0, minutes = 0;
            Double seconds = 0;

            if (!Int32.TryParse(splitted[0], out hours))
                return 0;

            if (!Int32.TryParse(splitted[1], out minutes))
                return 0;

            if (!Double.TryParse(splitted[2], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                return 0;

            return (seconds + (minutes * 60) + (hours * 60 * 60));
        }
    }
}
