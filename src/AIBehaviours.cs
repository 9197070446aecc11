/*
 * Abstract set of parameterless actions, such as crouching, shooting, flinching and dying, that
 * each concrete AI behaviour must implement.
 */
using UnityEngine;
public abstract class AIBehaviours {
	public abstract void StandUp();
	public abstract void Crouch();
	public abstract void Run();
	public abstract void Shoot();
	public abstract void GetUp();
	public abstract void FlinchWhileRun();
	public abstract void Flinch();
	public abstract void Dead();
}
