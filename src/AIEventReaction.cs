/// <summary>
/// It has no members, so without a cast its only value is 0.
/// </summary>
public enum AIEventReaction
{
}
