/// <summary>
/// Chooses a FlagSelector's step direction: Next forward a team, Back backward.
/// </summary>
public enum btn_Status
{
	Next,
	Back
}
