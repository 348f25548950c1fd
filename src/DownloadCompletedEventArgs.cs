/*
 * Carries the list item whose download has ended and whether it succeeded, so a completion handler
 * can react to either outcome.
 */
using System;

namespace Fenvivan
{
    public class DownloadCompletedEventArgs : EventArgs
    {
        public YoutubeListviewItem Item
        {
            get;
            set;
        }

        public Boolean Succeeded
        {
            get;
            set;
        }

        public DownloadCompletedEventArgs(YoutubeListviewItem pItem, Boolean pSucceeded)
        {
            Item = pItem;
            Succeeded = pSucceeded;
        }
    }
}
