/*
 * Parses a two-element array holding escaped quotes, a nested array and object, an empty string
 * and a key that is absent. It then writes the tree out, parses that text again and checks that
 * the second write matches the first and that the values survive.
 */
using SimpleJSON;
using Xunit;

namespace Game.Tests
{
	public class JsonTests
	{
		[Fact]
		public void ParsesNestedDocumentAndWritesItBack()
		{
			// In C#, \\\" becomes \" in the JSON text, so Title decodes to Head "shots". The comma
			// and colon inside "a, b: c" must not split the value.
			string text = "[ { \"ID\": 7, \"Title\": \"Head \\\"shots\\\"\", \"Targets\": [ 10, 25 ], \"Extra\": { \"Name\": \"a, b: c\" } }, { \"ID\": 8, \"Title\": \"\" } ]";

			JSONNode root = JSON.Parse(text);

			Assert.Equal(2, root.Count);
			Assert.Equal(7, root[0]["ID"].AsInt);
			Assert.Equal("Head \"shots\"", (string)root[0]["Title"]);
			Assert.Equal(25, root[0]["Targets"][1].AsInt);
			Assert.Equal("a, b: c", (string)root[0]["Extra"]["Name"]);
			Assert.Equal("", (string)root[1]["Title"]);
			// A key that is absent reads as null or empty through the string conversion.
			Assert.True(string.IsNullOrEmpty(root[1]["Missing"]));

			string written = root.ToString();
			JSONNode again = JSON.Parse(written);

			// The second write is compared with the first write rather than with the input, since
			// spacing may differ.
			Assert.Equal(written, again.ToString());
			Assert.Equal(25, again[0]["Targets"][1].AsInt);
			Assert.Equal("a, b: c", (string)again[0]["Extra"]["Name"]);
		}
	}
}
