// The rest of the SimpleJSON library, written here as a stand-in: what a missing key or index gives.
namespace SimpleJSON {
    /// <summary>
    /// Compares equal to null and reads as empty. Writing into it (a key, an index, Add, Value,
    /// AsArray, AsObject) creates the node and adds it to its parent under the missing key.
    /// </summary>
    public class JSONLazyCreator : JSONNode {
        private JSONNode m_Parent;
        private string m_Key;
        private JSONNode m_Node;

        public JSONLazyCreator(JSONNode aParent, string aKey = null) { m_Parent = aParent; m_Key = aKey; }

        private JSONNode Make(JSONNode aFresh) {
            if (m_Node is null) {
                m_Node = aFresh;
                if (!(m_Parent is null)) m_Parent.Add(m_Key, aFresh);
            }
            return m_Node;
        }

        public override JSONNode this[int aIndex] { set { Make(new JSONArray())[aIndex] = value; } }
        public override JSONNode this[string aKey] { set { Make(new JSONClass())[aKey] = value; } }
        public override void Add(string aKey, JSONNode aItem) {
            Make(aKey == null ? new JSONArray() : new JSONClass()).Add(aKey, aItem);
        }
        public override string Value {
            set { if (m_Node is null) Make(new JSONData(value)); else m_Node.Value = value; }
        }
        public override JSONArray AsArray { get { return Make(new JSONArray()) as JSONArray; } }
        public override JSONClass AsObject { get { return Make(new JSONClass()) as JSONClass; } }
    }
}
