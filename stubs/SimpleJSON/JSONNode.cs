// The rest of the SimpleJSON library, written here as a stand-in: the base node, conversions, comparison and the parser.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON {
    public abstract class JSONNode {
        public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(this); } set { } }
        public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(this, aKey); } set { } }
        public virtual int Count { get { return 0; } }
        public virtual void Add(string aKey, JSONNode aItem) { }
        public virtual JSONNode Remove(int aIndex) { return null; }
        public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
        /// <summary>The plain text of a value ("" for containers and missing nodes).</summary>
        public virtual string Value { get { return ""; } set { } }

        public override string ToString() { return "null"; }
        public virtual string ToString(string aPrefix) { return ToString(); }
        /// <summary>Writes the Value tag, then Value as a length-prefixed string.</summary>
        public virtual void Serialize(BinaryWriter aWriter) {
            aWriter.Write((byte)JSONBinaryTag.Value);
            aWriter.Write(Value);
        }

        public int AsInt {
            get {
                int i; double d;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
                // Unlike SimpleJSON, whose AsInt gives 0 for any text that int.TryParse rejects,
                // this stub falls back to a double parse and truncates it, so "2.7" gives 2 and
                // "1e3" gives 1000 here.
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }
        public float AsFloat {
            get { float f; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f; }
        }
        public bool AsBool {
            // SimpleJSON's AsBool counts any non-empty text that bool.TryParse rejects as true;
            // this stub uses AsInt != 0 instead, so "abc" and "0.4" give false here but true in
            // the library.
            get { bool b; return bool.TryParse(Value, out b) ? b : AsInt != 0; }
        }
        public virtual JSONArray AsArray { get { return this as JSONArray; } }
        public virtual JSONClass AsObject { get { return this as JSONClass; } }

        public static implicit operator JSONNode(string s) { return new JSONData(s); }
        public static implicit operator string(JSONNode d) { return d is null ? null : d.Value; }

        /// <summary>True for a null reference, a missing node (JSONLazyCreator) and a JSON null.</summary>
        static bool IsNull(object o) {
            return o is null || o is JSONLazyCreator || (o is JSONData d && d.IsNull);
        }
        /// <summary>
        /// Null-like nodes equal null and each other; a string equals a value with that text;
        /// other nodes are equal only to themselves.
        /// </summary>
        public static bool operator ==(JSONNode a, object b) {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            if (b is string s) return a is JSONData && a.Value == s;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal static string Quote(string s) {
            var sb = new StringBuilder("\"");
            foreach (char c in s) {
                switch (c) {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.Append('"').ToString();
        }

        /// <summary>Parses JSON text; throws FormatException on malformed or empty input.</summary>
        public static JSONNode Parse(string aJSON) {
            if (aJSON == null) throw new FormatException("JSON: no text");
            int pos = 0;
            JSONNode result = ParseValue(aJSON, ref pos);
            SkipSpace(aJSON, ref pos);
            if (pos < aJSON.Length) throw Fail(aJSON, pos, "unexpected text after the value");
            return result;
        }

        static Exception Fail(string s, int pos, string what) {
            return new FormatException("JSON: " + what + " at " + pos);
        }
        static void SkipSpace(string s, ref int pos) {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }
        static void Expect(string s, ref int pos, char c) {
            SkipSpace(s, ref pos);
            if (pos >= s.Length || s[pos] != c) throw Fail(s, pos, "expected '" + c + "'");
            pos++;
        }

        static JSONNode ParseValue(string s, ref int pos) {
            SkipSpace(s, ref pos);
            if (pos >= s.Length) throw Fail(s, pos, "unexpected end");
            char c = s[pos];
            if (c == '{') {
                var obj = new JSONClass();
                pos++;
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == '}') { pos++; return obj; }
                while (true) {
                    SkipSpace(s, ref pos);
                    if (pos >= s.Length || s[pos] != '"') throw Fail(s, pos, "expected a key");
                    string key = ParseString(s, ref pos);
                    Expect(s, ref pos, ':');
                    obj.Add(key, ParseValue(s, ref pos));
                    SkipSpace(s, ref pos);
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    Expect(s, ref pos, '}');
                    return obj;
                }
            }
            if (c == '[') {
                var arr = new JSONArray();
                pos++;
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == ']') { pos++; return arr; }
                while (true) {
                    arr.Add(null, ParseValue(s, ref pos));
                    SkipSpace(s, ref pos);
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    Expect(s, ref pos, ']');
                    return arr;
                }
            }
            if (c == '"') return new JSONData(ParseString(s, ref pos));
            foreach (string word in new[] { "true", "false", "null" }) {
                if (string.CompareOrdinal(s, pos, word, 0, word.Length) == 0) {
                    pos += word.Length;
                    return new JSONData(word, false);
                }
            }
            int start = pos;
            while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0) pos++;
            string num = s.Substring(start, pos - start);
            double d;
            if (num.Length == 0 || !double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                throw Fail(s, start, "unexpected character");
            return new JSONData(num, false);
        }

        static string ParseString(string s, ref int pos) {
            var sb = new StringBuilder();
            pos++; // opening quote
            while (pos < s.Length) {
                char c = s[pos++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (pos >= s.Length) break;
                char e = s[pos++];
                switch (e) {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (pos + 4 > s.Length) throw Fail(s, pos, "short \\u escape");
                        sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber));
                        pos += 4;
                        break;
                    default: sb.Append(e); break; // \" \\ \/
                }
            }
            throw Fail(s, pos, "unterminated string");
        }
    }
}
