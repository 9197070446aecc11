/*
 * Serializable set of per-unit tuning values, such as health, speed, arrow timing and crouch
 * timing, each with a default.
 */
using UnityEngine;
[System.Serializable]
public class AIAttributes {
	public float m_MaxHealth=100.0f;
	public float m_MoveSpeed=7.5f;
	public float m_DamageBeforeCoverSwitch=10.0f;
	public float m_TimeBetweenArrows=1.0f;
	public float m_TimeToSpendInCrouch=2.0f;
	public float m_NumAttacksBeforeCrouch=2.0f;
}
