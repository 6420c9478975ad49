/*
 * Holds one cached leaderboard fetch: the player's own entry, the listed entries and an expiry
 * time.
 */
using UnityEngine;
using UnityEngine.Experimental.Networking.PlayerConnection;
using System.Collections.Generic;
using TMPro;

public class LeaderboardCacheItem {
  public LeaderboardEntry player_entry = null;
  public List<LeaderboardEntry> entries = new List<LeaderboardEntry>();
  public double expiry_time = -1.0;
}
