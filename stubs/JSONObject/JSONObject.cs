// Replacement for the JSONObject library (a small JSON DOM): the members the code calls, parsing and printing over System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    private static readonly JsonSerializerOptions s_printOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    private JsonNode m_node;

    // The value of a string node (else null) and of an integral number node (else 0).
    public string str;
    public long i;

    public JSONObject(string json)
        : this(JsonNode.Parse(json))
    {
    }

    private JSONObject(JsonNode node)
    {
        m_node = node;
        JsonValue value = node as JsonValue;
        if (value != null)
        {
            value.TryGetValue(out str);
            value.TryGetValue(out i);
        }
    }

    public bool IsArray
    {
        get { return m_node is JsonArray; }
    }

    /// <summary>
    /// Element count of an array; -1 for anything else.
    /// </summary>
    public int Count
    {
        get { return IsArray ? ((JsonArray)m_node).Count : -1; }
    }

    public JSONObject this[int index]
    {
        get { return new JSONObject(((JsonArray)m_node)[index]); }
    }

    /// <summary>
    /// The named field of an object; null when there is no such field.
    /// </summary>
    public JSONObject GetField(string name)
    {
        JsonNode field;
        JsonObject obj = m_node as JsonObject;
        if (obj == null || !obj.TryGetPropertyValue(name, out field))
        {
            return null;
        }
        return new JSONObject(field);
    }

    /// <summary>
    /// Compact JSON text; a string value keeps its quotes.
    /// </summary>
    public override string ToString()
    {
        return m_node == null ? "null" : m_node.ToJsonString(s_printOptions);
    }
}
