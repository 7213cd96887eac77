// The rest of the SimpleJSON library, written here as a stand-in: the tag byte that starts each node in Serialize.
namespace SimpleJSON {
    public enum JSONBinaryTag : byte { Array = 1, Class = 2, Value = 3 }
}
