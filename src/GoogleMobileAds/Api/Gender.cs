namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Gender values to be used for targeting.
  /// </summary>
  public enum Gender
  {
    /// <summary>
    /// Members take integer values 0 to 2 in listed order. Reordering them changes those values.
    /// </summary>
    Unknown,
    Male,
    Female
  }
}
