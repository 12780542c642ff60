namespace Com.Google.Android.Gms.Common.Api {
	/// <summary>
	/// The base interface for results of an invocation of a Google Play Services API.
	/// </summary>
	public interface Result {

		/// <summary>
		/// Returns result's status.
		/// </summary>
		Status getStatus();
	}
}
