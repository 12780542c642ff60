namespace Com.Google.Android.Gms.Common.Api {
	/// <summary>
	/// A callback interface for receiving the result of an async Google Play Services operation.
	/// </summary>
	public interface ResultCallback<R> where R : Result
	{

		/// <summary>
		/// Called when the <see cref="Com.Google.Android.Gms.Common.Api.Result" /> is ready.
		/// </summary>
		void onResult(R result);
	}
}
