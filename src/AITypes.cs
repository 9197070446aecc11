/// <summary>
/// Each armored type is its plain type plus 4; for example Axemen is 1 and AxemenArmored is 5.
/// </summary>
public enum AITypes
{
	AIT_Archer,
	AIT_Axemen,
	AIT_Bombers,
	AIT_Spearmen,
	AIT_ArcherArmored,
	AIT_AxemenArmored,
	AIT_BombersArmored,
	AIT_SpearmenArmored
}
