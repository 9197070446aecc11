/// <summary>
/// It matches ArcherStates member for member, with the same values 0 to 7.
/// </summary>
public enum BomberStates
{
	BM_Idle,
	BM_Crouch,
	BM_Run,
	BM_Shoot,
	BM_GetUp,
	BM_Flinch,
	BM_FlinchWhileRun,
	BM_Dead
}
