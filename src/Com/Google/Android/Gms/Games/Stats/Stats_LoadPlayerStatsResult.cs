namespace Com.Google.Android.Gms.Games.Stats {
	/// <summary>
	/// Check getStatus from Result before reading getPlayerStats.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result {

		/// <summary>
		/// Returns the player statistics.
		/// </summary>
		PlayerStats getPlayerStats();
	}
}
