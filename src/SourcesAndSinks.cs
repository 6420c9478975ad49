/// <summary>
/// Named sources and sinks; here NONE takes the next ordinal, 10, not -1.
/// </summary>
public enum SourcesAndSinks {
	PVE_WIN,
	PVE_LOSS,
	PVP_WIN,
	PVP_LOSS,
	ACHIEVEMENT,
	DECOMMISSION,
	IAP,
	RETREAT,
	PACK,
	UPGRADE,
	NONE
}
