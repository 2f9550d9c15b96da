/// <summary>
/// Kind of a mission landmark; its value indexes MissionManager.Meta.
/// </summary>
public enum MissionType
{
	CheckPoint = 0,
	Drop = 1
}
