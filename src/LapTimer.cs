/// <summary>
/// The race state that GUI_Script reads; the car and the police set it.
/// </summary>
public class LapTimer
{
	public static int speedCar;
	public static bool isLevelFailed;
	public static bool isLevelComp;
}
