/// <summary>
/// Lists three challenge kinds: distance, height and survival.
/// </summary>
public enum ChallengeType
{
    Distance,
    Height,
    Survival
}
