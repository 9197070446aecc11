/*
 * A JSON leaf that keeps its value as text and writes it quoted whether it was read as a number or
 * a string.
 */
using System.IO;

namespace SimpleJSON
{
	// / Leaf node holding a value as text.
	public class JSONData : JSONNode
	{
		private string m_Data;

		public override string Value
		{
			get { return m_Data; }
			set { m_Data = value; }
		}

		public JSONData(string aData)
		{
			m_Data = aData;
		}

		public override string ToString()
		{
			return "\"" + Escape(m_Data) + "\"";
		}
		public override string ToString(string aPrefix)
		{
			return "\"" + Escape(m_Data) + "\"";
		}

		public override void Serialize(BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Value);
			// Binary form is the Value tag byte, then the text as BinaryWriter writes strings,
			// with a length prefix.
			aWriter.Write(m_Data);
		}
	}
}
