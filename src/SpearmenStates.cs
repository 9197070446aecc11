/// <summary>
/// Eight spearman states: idle, crouch, run, shoot, get up, flinch, flinch while running, dead.
/// </summary>
public enum SpearmenStates
{
	SP_Idle,
	SP_Crouch,
	SP_Run,
	SP_Shoot,
	SP_GetUp,
	SP_Flinch,
	SP_FlinchWhileRun,
	SP_Dead
}
