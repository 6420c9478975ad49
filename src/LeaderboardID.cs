/// <summary>
/// Leaderboards for SR and for wins, kept all-time or weekly; SR's weekly board is a delta.
/// </summary>
public enum LeaderboardID {
	SR_ALL_TIME,
	SR_DELTA_WEEKLY,
	WINS_ALL_TIME,
	WINS_WEEKLY,
}
