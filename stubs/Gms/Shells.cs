// Stand-in for the Android Gms bindings: empty shells for the names that the binding files in src/
// use only in signatures. Nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class GoogleApiClient { }
    public interface PendingResult<R> where R : Result { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject : Com.Google.Android.Gms.Common.Api.Result
    {
        public Com.Google.Android.Gms.Common.Api.Status getStatus() => null;
    }
}
