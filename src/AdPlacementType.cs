/// <summary>
/// Kinds of ad placement, with NONE set to -1 as the no-placement value.
/// </summary>
public enum AdPlacementType {
	REWARDED_VIDEO,
	INTERSTITIAL_VIDEO,
	NONE = -1,
}
