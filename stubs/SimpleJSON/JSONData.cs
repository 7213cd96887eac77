// The rest of the SimpleJSON library, written here as a stand-in: a value (string, number, true/false/null).
namespace SimpleJSON {
    public class JSONData : JSONNode {
        private string m_Data;
        private bool m_IsString; // false: a number or literal, written without quotes

        public JSONData(string aData) : this(aData, true) { }
        internal JSONData(string aData, bool aIsString) { m_Data = aData ?? ""; m_IsString = aIsString; }

        internal bool IsNull { get { return !m_IsString && m_Data == "null"; } }
        public override string Value {
            get { return IsNull ? "" : m_Data; }
            set { m_Data = value ?? ""; m_IsString = true; }
        }
        public override string ToString() { return m_IsString ? Quote(m_Data) : m_Data; }
    }
}
