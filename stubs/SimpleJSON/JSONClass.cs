// The rest of the SimpleJSON library, written here as a stand-in: an object, keeping its keys in insertion order.
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON {
    public class JSONClass : JSONNode {
        private List<KeyValuePair<string, JSONNode>> m_Items = new List<KeyValuePair<string, JSONNode>>();

        private int IndexOf(string aKey) { return m_Items.FindIndex(p => p.Key == aKey); }

        /// <summary>A missing key gives a JSONLazyCreator; setting an existing key replaces it in place.</summary>
        public override JSONNode this[string aKey] {
            get { int i = IndexOf(aKey); return i < 0 ? new JSONLazyCreator(this, aKey) : m_Items[i].Value; }
            set { Add(aKey, value); }
        }
        /// <summary>By position; out of range reads give a JSONLazyCreator and writes append.</summary>
        public override JSONNode this[int aIndex] {
            get { return aIndex < 0 || aIndex >= m_Items.Count ? new JSONLazyCreator(this) : m_Items[aIndex].Value; }
            set {
                if (aIndex < 0 || aIndex >= m_Items.Count) Add(null, value);
                else m_Items[aIndex] = new KeyValuePair<string, JSONNode>(m_Items[aIndex].Key, value);
            }
        }
        public override int Count { get { return m_Items.Count; } }

        /// <summary>Adds at the end, or replaces the value of an existing key in place. A null key is "".</summary>
        public override void Add(string aKey, JSONNode aItem) {
            aKey = aKey ?? "";
            int i = IndexOf(aKey);
            var pair = new KeyValuePair<string, JSONNode>(aKey, aItem);
            if (i < 0) m_Items.Add(pair); else m_Items[i] = pair;
        }
        public override JSONNode Remove(int aIndex) {
            if (aIndex < 0 || aIndex >= m_Items.Count) return null;
            JSONNode tmp = m_Items[aIndex].Value;
            m_Items.RemoveAt(aIndex);
            return tmp;
        }
        public override JSONNode Remove(JSONNode aNode) {
            int i = m_Items.FindIndex(p => ReferenceEquals(p.Value, aNode));
            if (i >= 0) m_Items.RemoveAt(i);
            return aNode;
        }
        public override IEnumerable<JSONNode> Childs {
            get { foreach (var p in m_Items) yield return p.Value; }
        }

        public override string ToString() {
            string result = "{ ";
            for (int i = 0; i < m_Items.Count; i++) {
                if (i > 0) result += ", ";
                result += Quote(m_Items[i].Key) + ":" + m_Items[i].Value.ToString();
            }
            return result + " }";
        }
        public override string ToString(string aPrefix) {
            string result = "{ ";
            for (int i = 0; i < m_Items.Count; i++) {
                if (i > 0) result += ", ";
                result += "\n" + aPrefix + "   " + Quote(m_Items[i].Key) + " : " + m_Items[i].Value.ToString(aPrefix + "   ");
            }
            return result + "\n" + aPrefix + "}";
        }
        /// <summary>Writes the tag byte, the entry count as a 4-byte int, then each key and child in order.</summary>
        public override void Serialize(BinaryWriter aWriter) {
            aWriter.Write((byte)JSONBinaryTag.Class);
            aWriter.Write(m_Items.Count);
            foreach (var p in m_Items) {
                aWriter.Write(p.Key);
                p.Value.Serialize(aWriter);
            }
        }
    }
}
