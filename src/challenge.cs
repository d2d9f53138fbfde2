using System.Collections.Generic;

/// <summary>
/// Data for one challenge, read by id through the CHALLENGE preference.
/// </summary>
public class challenge {
    public int id { get; set; }
    public ChallengeType type { get; set; }
    public float units { get; set; }
    public float initialHeight { get; set; }
    public int initialCheckpoints { get; set; }
    public Dictionary<string, string> requirement { get; set; }
}
