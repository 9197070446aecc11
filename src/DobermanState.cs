/// <summary>
/// Three states, numbered 0 to 2: idle, run and attack.
/// </summary>
public enum DobermanState
{
	DS_Idle,
	DS_Run,
	DS_Attack
}
