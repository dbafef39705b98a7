/// <summary>
/// Mission status values as the int that Missions.SetMissionStatus takes.
/// </summary>
public class DroneStatus
{
	public const int Collected = (int)Status.Completed;
}
