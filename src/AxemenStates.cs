/// <summary>
/// Unlike archers and bombers, there is no crouch or get-up state; Dead is 5.
/// </summary>
public enum AxemenStates
{
	AX_Idle,
	AX_Run,
	AX_Shoot,
	AX_Flinch,
	AX_FlinchWhileRun,
	AX_Dead
}
