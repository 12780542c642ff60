namespace Com.Google.Android.Gms.Games.Stats {
	/// <summary>
	/// Values are estimates from Play Games services; probabilities and percentiles are floats.
	/// </summary>
	public interface PlayerStats {

		/// <summary>
		/// Returns the player's average session length.
		/// </summary>
		float getAverageSessionLength();

		/// <summary>
		/// Returns the probability of a player churning.
		/// </summary>
		float getChurnProbability();

		/// <summary>
		/// Returns the number of days since a player has played within a game.
		/// </summary>
		int getDaysSinceLastPlayed();

		/// <summary>
		/// Returns the number of purchases.
		/// </summary>
		int getNumberOfPurchases();

		/// <summary>
		/// Returns the number of sessions.
		/// </summary>
		int getNumberOfSessions();

		/// <summary>
		/// Returns the session percentile.
		/// </summary>
		float getSessionPercentile();

		/// <summary>
		/// Returns the spend percentile.
		/// </summary>
		float getSpendPercentile();

		/// <summary>
		/// Returns the probability of a player spending money on the game.
		/// </summary>
		float getSpendProbability();

		/// <summary>
		/// Returns the probability of a player becoming a high spender.
		/// </summary>
		float getHighSpenderProbability();

		/// <summary>
		/// Returns the estimate of the amount a player will spend on the game over the next 28 days.
		/// </summary>
		float getTotalSpendNext28Days();
	}
}
