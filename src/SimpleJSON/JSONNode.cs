/*
 * The base node of a small JSON reader and writer. Every member is virtual with a do-nothing
 * default, and JSONData and JSONLazyCreator override the ones they support. Parse builds a tree
 * from text using a stack of open containers and adds each finished token to the container on top.
 * The implicit conversions let a plain string stand for a JSONData node and let any node be read
 * back as its Value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// Tag byte that Serialize writes before a node; JSONData writes Value, 3.
	/// </summary>
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3
	}

	// / Base of every node. Reads that a node does not support give null or an empty value.
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}
		public virtual JSONNode Remove(string aKey)
		{
			return null;
		}
		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}
		public virtual JSONNode Remove(JSONNode aNode)
		{
			// The default returns the node it was given, unchanged.
			return aNode;
		}

		public virtual IEnumerable<JSONNode> Childs
		{
			get { yield break; }
		}

		public override string ToString()
		{
			return "JSONNode";
		}
		public virtual string ToString(string aPrefix)
		{
			return "JSONNode";
		}

		public virtual void Serialize(BinaryWriter aWriter)
		{
		}

		// / Text that is not a whole number reads as 0.
		public int AsInt
		{
			get {
				int v = 0;
				// On failure TryParse leaves v at 0, so "12.5", "abc" and values past int range
				// all give 0.
				int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
				return v;
			}
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}
		public static implicit operator string(JSONNode d)
		{
			// A null node converts to a null string rather than an empty one.
			return (d == null) ? null : d.Value;
		}

		internal static string Escape(string aText)
		{
			StringBuilder result = new StringBuilder();
			foreach(char c in aText)
			{
				switch(c)
				{
				case '\\': result.Append("\\\\"); break;
				case '\"': result.Append("\\\""); break;
				case '\n': result.Append("\\n"); break;
				case '\r': result.Append("\\r"); break;
				case '\t': result.Append("\\t"); break;
				case '\b': result.Append("\\b"); break;
				case '\f': result.Append("\\f"); break;
				default: result.Append(c); break;
				}
			}
			return result.ToString();
		}

		// / Parses an object or array. Every value is kept as its text, quoted or not, so numbers
		// / are read back through AsInt.
		public static JSONNode Parse(string aJSON)
		{
			// Open containers, innermost on top; ctx is always the top one, or the last one
			// closed.
			Stack<JSONNode> stack = new Stack<JSONNode>();
			JSONNode ctx = null;
			StringBuilder token = new StringBuilder();
			string tokenName = "";
			bool quoteMode = false;
			// Set once a quote is seen, so an empty string "" still adds a value.
			bool quoted = false;

			for(int i = 0; i < aJSON.Length; i++)
			{
				char c = aJSON[i];
				// Inside quotes, brackets, commas, colons and spaces are all kept as text.
				if(quoteMode && c != '\"' && c != '\\')
				{
					token.Append(c);
					continue;
				}
				switch(c)
				{
				case '{':
				case '[':
					JSONNode node = (c == '{') ? (JSONNode)new JSONClass() : new JSONArray();
					// A nested container goes into its parent under the pending key, which is
					// empty inside arrays.
					if(ctx != null)
						ctx.Add(tokenName, node);
					stack.Push(node);
					ctx = node;
					tokenName = "";
					token.Length = 0;
					quoted = false;
					break;
				case '}':
				case ']':
					if(stack.Count == 0)
						throw new Exception("JSON Parse: Too many closing brackets");
					// Adds the value pending before the bracket: for {"a":1}, the '}' adds "1"
					// under "a".
					if(token.Length > 0 || quoted)
						ctx.Add(tokenName, token.ToString());
					stack.Pop();
					// The outermost container stays in ctx after its pop, so it is what Parse
					// returns.
					if(stack.Count > 0)
						ctx = stack.Peek();
					tokenName = "";
					token.Length = 0;
					quoted = false;
					break;
				case ':':
					// The text read so far becomes the key for the next value.
					tokenName = token.ToString();
					token.Length = 0;
					quoted = false;
					break;
				case ',':
					if(token.Length > 0 || quoted)
						ctx.Add(tokenName, token.ToString());
					tokenName = "";
					token.Length = 0;
					quoted = false;
					break;
				case '\"':
					quoteMode = !quoteMode;
					quoted = true;
					break;
				case '\\':
					if(++i >= aJSON.Length)
						break;
					char e = aJSON[i];
					switch(e)
					{
					case 'n': token.Append('\n'); break;
					case 'r': token.Append('\r'); break;
					case 't': token.Append('\t'); break;
					case 'b': token.Append('\b'); break;
					case 'f': token.Append('\f'); break;
					case 'u':
						token.Append((char)int.Parse(aJSON.Substring(i + 1, 4), NumberStyles.AllowHexSpecifier));
						i += 4;
						break;
					// Escapes such as \", \\ and \/ keep the character itself.
					default: token.Append(e); break;
					}
					break;
				// Whitespace outside quotes is dropped, so an unquoted "1 2" reads as "12".
				case ' ':
				case '\t':
				case '\r':
				case '\n':
					break;
				default:
					token.Append(c);
					break;
				}
			}
			if(quoteMode)
				throw new Exception("JSON Parse: Quotation marks seems to be messed up.");
			// Text with no brackets returns null: Parse("5") gives null.
			return ctx;
		}
	}
}
