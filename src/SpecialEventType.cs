/// <summary>
/// Two kinds of special event: a bomb shot and a catapult shot.
/// </summary>
public enum SpecialEventType
{
	eSET_BombShot,
	eSET_CatapultShot
}
