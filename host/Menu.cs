// The MainMenu scene's hooks for the other areas' parts of it (the builder joins once its classes are in the build).
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildCoinShop(Transform menuRoot);
		static partial void BuildLeaderboardPrefab(ref GameObject prefab);
		static partial void BuildMenuRewards(GameObject canvas);
	}
}
