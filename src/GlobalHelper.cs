using UnityEngine;

public static class GlobalHelper
{
	/// <summary>
	/// Searches every descendant of parent, depth first, for the first one named name. Inactive
	/// objects and everything under them are skipped unless includeInactive is set.
	/// </summary>
	public static GameObject FindChildGameObject(Transform parent, string name, bool includeInactive = false)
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
