using UnityEngine;

public static class GlobalHelper
{
	/// <summary>
	/// Searches every descendant of parent, depth first, for the first one named name. Inactive
	/// objects and everything under them are skipped only when includeInactive is false: RewardsUI
	/// finds the rows' parts it has just hidden, and the login button it hid, without passing it.
	/// </summary>
	public static GameObject FindChildGameObject(Transform parent, string name, bool includeInactive = true)
	{
		foreach (Transform child in parent)
		{
			if (!includeInactive && !child.gameObject.activeSelf)
				continue;
			if (child.name == name)
				return child.gameObject;
			GameObject found = FindChildGameObject(child, name, includeInactive);
			if (found != null)
				return found;
		}
		return null;
	}
}
