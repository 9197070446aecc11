namespace SimpleJSON
{
	// / Stands for a child that does not exist. It reads as empty, and writing into it adds the
	// / new node to the parent under the missing key (or at the end of an array).
	public class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private string m_Key;

		public JSONLazyCreator(JSONNode aNode)
		{
			m_Node = aNode;
		}
		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
			m_Node = aNode;
			m_Key = aKey;
		}

		private void Set(JSONNode aVal)
		{
			m_Node.Add(m_Key, aVal);
		}

		public override JSONNode this[int aIndex]
		{
			get { return new JSONLazyCreator(this); }
			set {
				JSONArray tmp = new JSONArray();
				tmp.Add(null, value);
				Set(tmp);
			}
		}
		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set {
				JSONClass tmp = new JSONClass();
				tmp.Add(aKey, value);
				Set(tmp);
			}
		}

		public override string ToString()
		{
			return "";
		}
		public override string ToString(string aPrefix)
		{
			return "";
		}
	}
}
