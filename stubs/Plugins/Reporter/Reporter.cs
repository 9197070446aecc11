// Stand-in for the Reporter in-game log viewer. Its window opens only on a gesture that no one makes here, so it
// stays closed and draws nothing; the log itself is Engine.Log.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public void OnGUIDraw()
	{
	}
}
