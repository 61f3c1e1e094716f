// Stand-in for the Google Mobile Ads and Google Play services plugins: the types that the plugin
// files in src/ name and don't hold. Ad and sign-in services are not rebuilt, and nothing calls
// these types, so they are plain and have no members.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
    public class CustomNativeEventArgs : System.EventArgs { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
