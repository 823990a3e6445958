// Stand-in for the global JSON decoder the scripts call (JSON.JsonDecode), read through Newtonsoft.Json:
// objects as Hashtable, arrays as ArrayList, whole numbers as int (long when too big), other numbers as
// double, true/false as bool, strings; null when the text is not JSON.
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class JSON
{
    public static object JsonDecode(string json)
    {
        try
        {
            return Plain(JToken.ReadFrom(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None }));
        }
        catch (JsonException) { return null; }
    }

    static object Plain(JToken t)
    {
        if (t is JObject o)
        {
            Hashtable h = new Hashtable();
            foreach (JProperty p in o.Properties()) h[p.Name] = Plain(p.Value);
            return h;
        }
        if (t is JArray a)
        {
            ArrayList l = new ArrayList();
            foreach (JToken e in a) l.Add(Plain(e));
            return l;
        }
        object v = ((JValue)t).Value;
        return v is long n && n >= int.MinValue && n <= int.MaxValue ? (int)n : v;
    }
}
