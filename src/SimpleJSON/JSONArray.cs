/*
 * A SimpleJSON array node that keeps its children in a list. Indexed access never throws: a read
 * outside the range gives a JSONLazyCreator tied to this array, and a write outside it appends.
 * Keys are ignored throughout, so string-indexed writes and keyed Add calls also append.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON {
    public class JSONArray : JSONNode, IEnumerable {
        private List<JSONNode> m_List = new List<JSONNode>();
        public JSONArray() { }

        #region common interface
        /// <summary>
        /// An out-of-range write appends instead of growing the list to that index: with Count 2,
        /// this[5] = x places x at index 2.
        /// </summary>
        public override JSONNode this[int aIndex] {
            get {
                if (aIndex < 0 || aIndex >= m_List.Count)
                    return new JSONLazyCreator(this);
                return m_List[aIndex];
            }
            set {
                if (aIndex < 0 || aIndex >= m_List.Count)
                    m_List.Add(value);
                else
                    m_List[aIndex] = value;
            }
        }
        /// <summary>
        /// Arrays have no keys, so every string read gives a new JSONLazyCreator and every string
        /// write appends, whatever the key.
        /// </summary>
        public override JSONNode this[string aKey] {
            get { return new JSONLazyCreator(this); }
            set { m_List.Add(value); }
        }
        public override int Count { get { return m_List.Count; } }

        public override void Add(string aKey, JSONNode aItem) {
            m_List.Add(aItem);
        }

        public override JSONNode Remove(int aIndex) {
            if (aIndex < 0 || aIndex >= m_List.Count)
                return null;
            JSONNode tmp = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return tmp;
        }

        /// <summary>
        /// Returns the given node whether or not it was in the list.
        /// </summary>
        public override JSONNode Remove(JSONNode aNode) {
            m_List.Remove(aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Childs {
            get {
                foreach (JSONNode N in m_List)
                    yield return N;
            }
        }
        public IEnumerator GetEnumerator() {
            foreach (JSONNode N in m_List)
                yield return N;
        }
        #endregion common interface

        #region serialization
        /// <summary>
        /// The text is "[ " (length 2) until the first element is added, so the comma precedes
        /// every element except the first.
        /// </summary>
        public override string ToString() {
            string result = "[ ";
            foreach (JSONNode N in m_List) {
                if (result.Length > 2) result += ", ";
                result += N.ToString();
            }
            result += " ]";
            return result;
        }
        /// <summary>
        /// Before the first element the text is "[ " (length 2), so no comma precedes it. Each
        /// later element gets ", " and then a new line indented by the prefix plus three spaces.
        /// </summary>
        public override string ToString(string aPrefix) {
            string result = "[ ";
            foreach (JSONNode N in m_List) {
                if (result.Length > 3) result += ", ";
                result += "\n" + aPrefix + "   ";
                result += N.ToString(aPrefix + "   ");
            }
            result += "\n" + aPrefix + "]";
            return result;
        }
        /// <summary>
        /// Writes the Array tag byte, then the element count as a 4-byte int, then each child's own
        /// serialization in list order.
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter aWriter) {
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            for (int i = 0; i < m_List.Count; i++) {
                m_List[i].Serialize(aWriter);
            }
        }
        #endregion serialization
    }
}
