/*
 * Event data for ffmpegConverter. The status arguments distinguish an error, an unrecognised
 * output line and success, and the progress arguments carry a percentage.
 */
using System;

namespace Fenvivan
{
    public class ffmpegStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The flags appear in three combinations: error alone for failures, unknown conversion
        /// alone for an output line without time=, and neither for a finished conversion.
        /// </summary>
        private bool pIsError = true;

        public YoutubeListviewItem Item
        {
            get { return pItem; }
        }

        public Boolean IsError
        {
            get { return pIsError; }
        }

        public Boolean IsUnknownConversion
        {
            get { return pIsUnknownConversion; }
        }

        private YoutubeListviewItem pItem;
        private bool pIsUnknownConversion;

        public ffmpegStatusChangedEventArgs(YoutubeListviewItem nItem, bool nIsError, bool nIsUnknownConversion)
        {
            pItem = nItem;
            pIsError = nIsError;
            pIsUnknownConversion = nIsUnknownConversion;
        }
    }

    public class ffmpegProgressChangedEventArgs : EventArgs
    {
        private int pPercentage;
        private YoutubeListviewItem pItem;

        public int Percentage
        {
            get { return pPercentage; }
        }

        public YoutubeListviewItem Item
        {
            get { return pItem; }
        }

        /// <summary>
        /// Built when no duration is known, so Percentage stays 0.
        /// </summary>
        public ffmpegProgressChangedEventArgs(YoutubeListviewItem nItem)
        {
            pItem = nItem;
        }

        public ffmpegProgressChangedEventArgs(YoutubeListviewItem nItem, int nPercentage)
        {
            pItem = nItem;
            pPercentage = nPercentage;
        }
    }
}
