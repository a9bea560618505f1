/// <summary>
/// The four power-ups. EGG, MOVER and PARKING are other names for the crane, ERASOR for the
/// bulldozer.
/// </summary>
public enum POWER_UP_TYPE
{
	POWER_UP_CRANE,
	POWER_UP_STAR,
	POWER_UP_BULLDOZER,
	POWER_UP_SHUFFLE,
	POWER_UP_EGG = POWER_UP_CRANE,
	POWER_UP_MOVER = POWER_UP_CRANE,
	POWER_UP_PARKING = POWER_UP_CRANE,
	POWER_UP_ERASOR = POWER_UP_BULLDOZER,
}
