/// <summary>
/// Which out-of-energy dialog to show: PVE or PVP.
/// </summary>
public enum OutOfEnergyDialogType {
	PVE,
	PVP,
}
