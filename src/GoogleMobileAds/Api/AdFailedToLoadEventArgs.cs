/*
 * Event data for an ad that failed to load, with the failure message held as a settable string.
 */
namespace GoogleMobileAds.Api
{
    using System;

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message
        {
            get;
            set;
        }
    }
}
