/// <summary>
/// Damage kinds: eDT_Min is 0 and the five others follow as 1 to 5.
/// </summary>
public enum DamageType
{
	eDT_Min = 0,
	eDT_ArrowDamage,
	eDT_AxeDamage,
	eDT_SpearDamage,
	eDT_BombDamage,
	eDT_CatapultDamage
}
