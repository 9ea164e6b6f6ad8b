using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    // AdFailedToLoadEventArgs contains event arguments for the OnAdFailedToLoad events.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // The error message of the load failure.
        public string Message { get; set; }
    }
}
