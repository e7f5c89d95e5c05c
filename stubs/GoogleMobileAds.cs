// Stand-in for the Mobile Ads plugin's types that the fragments in src/ name: empty, since nothing
// calls them and ad services are not rebuilt here.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
