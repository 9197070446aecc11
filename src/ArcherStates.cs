/// <summary>
/// The values run 0 to 7 in order, and inserting a member renumbers the ones after it.
/// </summary>
public enum ArcherStates
{
	AS_Idle,
	AS_Crouch,
	AS_Run,
	AS_Shoot,
	AS_GetUp,
	AS_Flinch,
	AS_FlinchWhileRun,
	AS_Dead
}
