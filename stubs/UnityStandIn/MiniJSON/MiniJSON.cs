// Stand-in for the MiniJSON decoder: reads JSON text with System.Text.Json into Hashtable (objects),
// ArrayList (arrays), double (numbers), string, bool and null; text that is not JSON gives null.
using System.Collections;
using System.Text.Json;

public class MiniJSON
{
    public static object JsonDecode(string json)
    {
        if (json == null)
            return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return Convert(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new JsonObject();
                foreach (JsonProperty p in e.EnumerateObject())
                    table[p.Name] = Convert(p.Value);
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray())
                    list.Add(Convert(item));
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}

// A JSON object: a Hashtable whose Keys and Values keep the document's order, since the game reads
// values by position (Mono's fixed string hashes gave it a fixed order; .NET's differ on each run).
class JsonObject : Hashtable
{
    readonly ArrayList order = new ArrayList();

    public override object this[object key] { set { if (!ContainsKey(key)) order.Add(key); base[key] = value; } }

    public override void Add(object key, object value) { base.Add(key, value); order.Add(key); }

    public override void Remove(object key) { base.Remove(key); order.Remove(key); }

    public override void Clear() { base.Clear(); order.Clear(); }

    public override ICollection Keys { get { return new ArrayList(order); } }

    public override ICollection Values { get { ArrayList values = new ArrayList(); foreach (object key in order) values.Add(this[key]); return values; } }
}
