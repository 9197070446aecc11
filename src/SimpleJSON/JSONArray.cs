/*
 * Stores JSON array elements in a list and serves them through the JSONNode interface.
 * Out-of-range reads return a lazy placeholder instead of throwing, and writes with a string key
 * or a bad index are appended to the list. The array can be written as compact text, as indented
 * text, or as binary with a tag, a count and then each child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{ 
			get
			{
				// With 2 elements, index 5 or -1 gives a JSONLazyCreator tied to this array rather
				// than an exception.
				if (aIndex<0 || aIndex >= m_List.Count)
					return new JSONLazyCreator(this);
				return m_List[aIndex];
			}
			set
			{
				// An out-of-range index appends the value: with a count of 2, setting index 5
				// stores it at index 2.
				if (aIndex<0 || aIndex >= m_List.Count )
					m_List.Add(value);
				else
					m_List[aIndex] = value;
			}
		}
		public override JSONNode this[string aKey]
		{ 
			// Arrays have no keys, so any key read yields a placeholder, and any key write
			// appends.
			get{ return new JSONLazyCreator(this); }
			set{ m_List.Add(value); }
		}
		public override int Count
		{ 
			get{ return m_List.Count; }
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}
		public override JSONNode Remove(int aIndex)
		{
			// An out-of-range index returns null and leaves the list unchanged.
			if (aIndex<0 || aIndex >= m_List.Count)
				return null;

			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}
		public override JSONNode Remove(JSONNode aNode)
		{
			m_List.Remove(aNode);
			return aNode;
		}

		public override IEnumerable<JSONNode> Childs
		{ 
			get
			{ 
				foreach(JSONNode N in m_List)
					yield return N; 
			} 
		}

		public IEnumerator GetEnumerator()
		{ 
			foreach(JSONNode N in m_List)
				yield return N; 
		}

		public override string ToString ()
		{
			string tmp = "[ ";
			foreach(JSONNode N in m_List)
			{
				// "[ " is 2 characters long, so a comma is added only once an element has been
				// written.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += N.ToString();
			}
			tmp += " ]";
			return tmp;
		}
		public override string ToString(string aPrefix)
		{ 
			string tmp = "[ ";
			foreach(JSONNode N in m_List)
			{
				// After the first element the text is well over 3 characters long, so every later
				// element is preceded by a comma.
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += N.ToString(aPrefix+"   ");
			}
			tmp += "\n" + aPrefix + "]";
			return tmp;
		}

		public override void Serialize (BinaryWriter aWriter)
		{
			// The tag byte comes first, then the element count as an int, and then each child
			// serializes itself in order.
			aWriter.Write((byte)JSONBinaryTag.Array);
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}
	}
}
