// Stand-in for the outside JSON reader the game uses; parsing is done by System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        // Text that is not valid JSON gives an empty node.
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrEmpty(text)) return new JSONNode(default);
            try
            {
                using (var doc = JsonDocument.Parse(text)) return new JSONNode(doc.RootElement.Clone());
            }
            catch (JsonException) { return new JSONNode(default); }
        }
    }

    // A missing key or index gives an empty node whose Value is "".
    public class JSONNode
    {
        readonly JsonElement e;

        internal JSONNode(JsonElement element) { e = element; }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                if (key != null && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out child)) return new JSONNode(child);
                return new JSONNode(default);
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (e.ValueKind == JsonValueKind.Array && index >= 0 && index < e.GetArrayLength()) return new JSONNode(e[index]);
                return new JSONNode(default);
            }
        }

        public int Count
        {
            get { return e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : 0; }
        }

        public string Value
        {
            get
            {
                switch (e.ValueKind)
                {
                    case JsonValueKind.String: return e.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return e.GetRawText();
                    default: return "";
                }
            }
        }
    }
}
