// Stand-in for the Google Play services types that the game's interfaces name; nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public interface PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
