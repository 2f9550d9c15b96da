/// <summary>
/// Two values, Started = 0 and Ended = 1, for a mission's progress.
/// </summary>
public enum MissionAction
{
	Started,
	Ended
}
