/*
 * Holds one ball's settings: id and name, the speed, acceleration and jump read by ballController,
 * score values, two string maps and a gem price.
 */
using System.Collections.Generic;

public class balls {
    public int id { get; set; }
    public string name { get; set; }
    public int speedScore { get; set; }
    public float speed { get; set; }
    public int jumpScore { get; set; }
    public float jump { get; set; }
    public float acceleration { get; set; }
    public Dictionary<string, string> requirement { get; set; }
    public Dictionary<string, string> rewardMessage { get; set; }
    public int gemsPrice { get; set; }
}
