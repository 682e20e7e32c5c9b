// Stand-in for Google Mobile Ads: the types that the client interfaces in src/ name. Nothing in the
// game calls those interfaces, so these only exist.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
