/*
 * Parses JSON text into a tree of GCJSONObjects in one forward pass, with a position index passed
 * by ref through Read, SkipSpace and ReadString. Each nested value is a fresh node that carries on
 * reading from where its parent stopped. Write walks the tree back out, and WriteString escapes
 * quotes, backslashes and control characters.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// A JSON value read from text: an object (its keys and values side by side in keys and list), an array (list), a
/// string (str), a number (n), a bool (b) or null. Text that is not JSON reads as far as it goes; empty text is NULL.
/// ToString writes the value back as compact JSON, keys in the order they were read.
/// </summary>
public class GCJSONObjects
{
	public enum Type
	{
		NULL,
		STRING,
		NUMBER,
		OBJECT,
		ARRAY,
		BOOL
	}

	public Type type = Type.NULL;
	public List<GCJSONObjects> list = new List<GCJSONObjects>();
	public List<string> keys = new List<string>();
	public string str = string.Empty;
	public double n;
	public bool b;

	/// <summary>
	/// Used only for child nodes that Read fills in, so they start as NULL.
	/// </summary>
	GCJSONObjects()
	{
	}

	public GCJSONObjects(string text)
	{
		int pos = 0;
		// A null text reads as empty and leaves the node NULL.
		Read(text ?? string.Empty, ref pos);
	}

	void Read(string text, ref int pos)
	{
		SkipSpace(text, ref pos);
		// Empty or all-space text ends the read here, so the node stays NULL.
		if (pos >= text.Length)
		{
			return;
		}

		char c = text[pos];
		if (c == '{' || c == '[')
		{
			type = c == '{' ? Type.OBJECT : Type.ARRAY;
			char end = c == '{' ? '}' : ']';
			pos++;
			SkipSpace(text, ref pos);
			while (pos < text.Length && text[pos] != end)
			{
				if (type == Type.OBJECT)
				{
					keys.Add(ReadString(text, ref pos));
					SkipSpace(text, ref pos);
					// Skips the one character after the key, the ':' in JSON.
					pos++;
				}
				GCJSONObjects value = new GCJSONObjects();
				value.Read(text, ref pos);
				list.Add(value);
				SkipSpace(text, ref pos);
				if (pos < text.Length && text[pos] == ',')
				{
					// A comma lets the loop read the next value; for [1,2] the loop runs twice.
					pos++;
					SkipSpace(text, ref pos);
				}
				else if (pos < text.Length && text[pos] != end)
				{
					// Not JSON: stop here with what was read.
					pos = text.Length;
				}
			}
			// At the end of the text this moves pos one past its length. Every later check is pos
			// < text.Length, so reading just stops.
			pos++;
		}
		else if (c == '"')
		{
			type = Type.STRING;
			str = ReadString(text, ref pos);
		}
		else if (string.CompareOrdinal(text, pos, "true", 0, 4) == 0 || string.CompareOrdinal(text, pos, "false", 0, 5) == 0)
		{
			type = Type.BOOL;
			b = c == 't';
			pos += b ? 4 : 5;
		}
		else if (string.CompareOrdinal(text, pos, "null", 0, 4) == 0)
		{
			// A null keeps the default NULL type.
			pos += 4;
		}
		else
		{
			int start = pos;
			// Takes the longest run of number characters: "-1.5e3" gives -1500, while in "12abc"
			// it stops at "12".
			while (pos < text.Length && "+-.0123456789eE".IndexOf(text[pos]) >= 0)
			{
				pos++;
			}
			if (double.TryParse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out n))
			{
				type = Type.NUMBER;
			}
			else
			{
				// If the run is empty or does not parse, as with "abc", pos jumps to the end so
				// all reading stops and this node stays NULL.
				pos = text.Length;
			}
		}
	}

	static void SkipSpace(string text, ref int pos)
	{
		while (pos < text.Length && char.IsWhiteSpace(text[pos]))
		{
			pos++;
		}
	}

	static string ReadString(string text, ref int pos)
	{
		StringBuilder sb = new StringBuilder();
		// Steps over the opening quote.
		pos++;
		while (pos < text.Length && text[pos] != '"')
		{
			char c = text[pos++];
			if (c == '\\' && pos < text.Length)
			{
				c = text[pos++];
				switch (c)
				{
				case 'b': c = '\b'; break;
				case 'f': c = '\f'; break;
				case 'n': c = '\n'; break;
				case 'r': c = '\r'; break;
				case 't': c = '\t'; break;
				case 'u':
					int code;
					if (pos + 4 <= text.Length && int.TryParse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
					{
						c = (char)code;
						pos += 4;
					}
					break;
				}
			}
			sb.Append(c);
		}
		// Steps over the closing quote.
		pos++;
		return sb.ToString();
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		Write(sb);
		return sb.ToString();
	}

	void Write(StringBuilder sb)
	{
		switch (type)
		{
		case Type.OBJECT:
		case Type.ARRAY:
			sb.Append(type == Type.OBJECT ? '{' : '[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(',');
				}
				if (type == Type.OBJECT)
				{
					WriteString(sb, keys[i]);
					sb.Append(':');
				}
				list[i].Write(sb);
			}
			sb.Append(type == Type.OBJECT ? '}' : ']');
			break;
		case Type.STRING:
			WriteString(sb, str);
			break;
		case Type.NUMBER:
			// Invariant culture writes '.' as the decimal point on every locale, so Read can parse
			// it back.
			sb.Append(n.ToString(CultureInfo.InvariantCulture));
			break;
		case Type.BOOL:
			sb.Append(b ? "true" : "false");
			break;
		default:
			sb.Append("null");
			break;
		}
	}

	static void WriteString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
			case '"': sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			default:
				if (c < ' ')
				{
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				}
				else
				{
					sb.Append(c);
				}
				break;
			}
		}
		sb.Append('"');
	}
}
