using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// A false forceReload can return cached stats, so pass true wherever current values matter.
    /// </summary>
    public interface Stats
    {

        /**
        * Loads the stats for the currently signed in player. Note that these statistics describe
        * in-game behavior that can be used to associate a player with different audiences inside the
        * game. For example, a player who spends a lot of money in the game may not play often whereas
        * another player may play constantly without spending any money. If forceReload is false, this
        * call will return cached data. Cached data should only be used to obtain a rough idea of a
        * player's stats and should not be considered up to date.
        */
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
    }


}
