/// <summary>
/// Three outcomes, Failed 0, WIN 1 and FAIL 2, so default(MissionResult) is Failed.
/// </summary>
public enum MissionResult
{
	Failed,
	WIN,
	FAIL
}
