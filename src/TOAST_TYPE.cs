/// <summary>
/// Declares no named values, so its default is an unnamed zero.
/// </summary>
public enum TOAST_TYPE
{
}
