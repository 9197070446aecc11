// Stand-in for UnityEngine.JsonUtility: reads JSON into a new object's public fields, as Unity's serializer does
// (unknown names are skipped).
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
	}
}
