/*
 * Passes warning messages straight to Unity's Debug.LogWarning.
 */
using UnityEngine;

public static class LoggerHelper
{
	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}
}
