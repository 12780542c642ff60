namespace GoogleMobileAds.Api {
  /// <summary>
  /// Native ad types.
  /// </summary>
  public enum NativeAdType {
    // Lists values assigned to different native ad types.
    CustomTemplate
  }
}
