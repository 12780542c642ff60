namespace Com.Google.Android.Gms.Games.Stats {
	/// <summary>
	/// Loading is asynchronous; refresh asks for new data instead of cached data.
	/// </summary>
	public interface Stats {

		/// <summary>
		/// Retrieves the player statistics for user associated with the application.
		/// </summary>
		global::Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient client, bool refresh);
	}
}
