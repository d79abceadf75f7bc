/// <summary>
/// The garage's views: upgrades hidden, upgrade buttons shown, one upgrade open.
/// </summary>
public enum GarageState {
	Hidden,
	SelectUp,
	UpdateUp
}
