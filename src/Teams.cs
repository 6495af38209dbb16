/// <summary>
/// Enumerates team values; Player is the only one declared.
/// </summary>
public enum Teams
{
	Player
}
