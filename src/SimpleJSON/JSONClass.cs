using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SimpleJSON
{
	// / Node that represents a container that can contain multiple other nodes
	public class JSONClass : JSONNode, IEnumerable
	{
		// / Dictionary that holds all child nodes
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		// / Construct a new instance of JSONClass
		public JSONClass()
		{
		}

		// / Returns or sets the child node with a specific key.
		// /
		// / <param name="aKey">key to identify the node, should you specify an AKey that doesn't exist you automatically get a "JSONLazyCreator" node that holds the given string. Writing into it will automatically create the necessary nodes</param>
		// / The setter replaces an entry with the same key, or adds a new entry if no node is stored under that key.
		public override JSONNode this [string aKey]
		{
			get {
				if(m_Dict.ContainsKey(aKey))
				{
					return m_Dict[aKey];
				}
				else
				{
					return new JSONLazyCreator(this, aKey);
				}
			}
			set {
				if(m_Dict.ContainsKey(aKey))
				{
					m_Dict[aKey] = value;
				}
				else {
					m_Dict.Add(aKey, value);
				}
			}
		}
		// / Returns or sets the child node at a given index. This does not use the key.
		// /
		// / <param name="aIndex">index of the child node</param>
		// / Valid indices are 0 up to the number of registered children minus one. For an invalid index the getter returns null and the setter discards the value.
		public override JSONNode this [int aIndex]
		{
			get {
				if(aIndex<0 || aIndex>= m_Dict.Count)
					return null;
				// ElementAt walks the dictionary, so index access costs time linear in Count.
				// Index order follows Dictionary enumeration order, which is not guaranteed to
				// match insertion order once entries have been removed.
				return m_Dict.ElementAt(aIndex).Value;
			}
			set {
				if(aIndex<0 || aIndex>= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				// Replacing the value under an existing key leaves Count and index positions
				// unchanged.
				m_Dict[key] = value;
			}
		}
		public override int Count
		{
			get {
				return m_Dict.Count;
			}
		}

		// / Adds a child to this node with a given key. If a node with the same key already exists it is replaced.
		// /
		// / <param name="aKey">Name of the node, if this is null or empty a generated unique key is used. This means you can only use the int indexer to access this node.</param>
		// / <param name="aItem">the node to add.</param>
		public override void Add(string aKey, JSONNode aItem)
		{
			if(!string.IsNullOrEmpty(aKey))
			{
				if(m_Dict.ContainsKey(aKey))
				{
					m_Dict[aKey] = aItem;
				}
				else
				{
					m_Dict.Add(aKey, aItem);
				}
			}
			else
			{
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
			}
		}


		// / Remove a child node with the specific key and returns it.
		// /
		// / <param name="aKey">Key to identify the node</param>
		// / <returns>the node with the given key or null if the key was not found</returns>
		// / Whenever a valid node is returned, you should be aware that this node is no longer bound to this parent.
		public override JSONNode Remove(string aKey)
		{
			if(!m_Dict.ContainsKey(aKey))
			{
				return null;
			}
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;
		}

		// / Remove a child node at a given index and returns it.
		// /
		// / <param name="aIndex">index of the node which should be removed</param>
		// / <returns>the node at the given index or null if the index was out of bounds</returns>
		// / <see cref="Remove(string)">Remove</see>
		public override JSONNode Remove(int aIndex)
		{
			if(aIndex<0 || aIndex>= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}

		// / Remove a node and returns it.
		// /
		// / <param name="aNode">the node which should be removed</param>
		// / <returns>the node which was removed or null of the node was not found in this instance.</returns>
		// / <see cref="Remove(string)">Remove</see>
		public override JSONNode Remove(JSONNode aNode)
		{
			try {
				// First throws when no value matches, and the catch turns that into null. If the
				// same node is stored under two keys, only the first match is removed.
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			} catch {
				return null;
			}
		}
		public override IEnumerable<JSONNode> Childs
		{
			get {
				foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				{
					yield return N.Value;
				}
			}
		}
		public IEnumerator GetEnumerator()
		{
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				yield return N;
			}
		}
		public override string ToString()
		{
			string tmp = "{";
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// tmp starts as "{" (length 1), so the first entry gets no separator. After "a":1
				// it is {"a":1 (length 6), so a comma precedes every later entry.
				if(tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\":" + N.Value.ToString();
			}
			tmp +=  "}";
			return tmp;
		}
		public override string ToString(string aPrefix)
		{
			string tmp = "{ ";
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// The prefixed form starts as "{ " (length 2), so the threshold here is 3.
				if(tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}
		public override void Serialize(System.IO.BinaryWriter aWriter)
		{
			// The layout is a tag byte, an int32 count, then for each entry a length-prefixed key
			// string followed by the child's own serialization. Reading must follow the same
			// order.
			aWriter.Write((byte)JSONBinaryTag.Class);
			aWriter.Write((int)m_Dict.Count);
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
	}
	// / End of JSONClass
}
