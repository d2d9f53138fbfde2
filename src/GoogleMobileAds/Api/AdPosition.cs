namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Positions of ad that determine placement on screen.
  /// </summary>
  public enum AdPosition
  {
    /// <summary>
    /// Members take integer values 0 to 6 in listed order. Reordering them changes those values.
    /// </summary>
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Center
  }
}
