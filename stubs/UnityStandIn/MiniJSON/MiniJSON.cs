// Stand-in for the MiniJSON decoder: reads JSON text with System.Text.Json into Hashtable (objects),
// ArrayList (arrays), double (numbers), string, bool and null; text that is not JSON gives null.
// An object's Keys and Values follow the text's order, as the game reads some replies by position.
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
                Hashtable table = new OrderedTable();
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

    class OrderedTable : Hashtable
    {
        readonly ArrayList order = new ArrayList();

        public override object this[object key]
        {
            get { return base[key]; }
            set { if (!ContainsKey(key)) order.Add(key); base[key] = value; }
        }

        public override void Remove(object key)
        {
            order.Remove(key);
            base.Remove(key);
        }

        public override ICollection Keys { get { return new ArrayList(order); } }

        public override ICollection Values
        {
            get
            {
                ArrayList values = new ArrayList();
                foreach (object key in order)
                    values.Add(base[key]);
                return values;
            }
        }
    }
}
