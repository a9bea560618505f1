/// <summary>
/// The four power-ups.
/// </summary>
public enum POWER_UP_TYPE
{
	POWER_UP_CRANE,
	POWER_UP_STAR,
	POWER_UP_BULLDOZER,
	POWER_UP_SHUFFLE,
}
