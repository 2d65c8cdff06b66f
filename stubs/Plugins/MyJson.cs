// Stand-in for MyJson (the small JSON node library of the scene-export tools that MapEditor.cs comes from), not the
// library itself: a node tree (object, array, number, string) built from real JSON text by JsonParser.Parse, with
// System.Text.Json doing the reading. As in MyJson, true/false are number nodes that convert to bool.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace MyJson
{
    public interface IJsonNode
    {
        /// <summary>The member named key of an object node; null when there is none or this is not an object.</summary>
        IJsonNode GetDictItem(string key);
        bool AsBool();
        double AsDouble();
        string AsString();
    }

    public class JsonNode_Object : Dictionary<string, IJsonNode>, IJsonNode
    {
        public new IJsonNode this[string key]
        {
            get { IJsonNode n; return TryGetValue(key, out n) ? n : null; }
            set { base[key] = value; }
        }
        public IJsonNode GetDictItem(string key) { return this[key]; }
        public bool AsBool() { throw new InvalidCastException("object node is not a bool"); }
        public double AsDouble() { throw new InvalidCastException("object node is not a number"); }
        public string AsString() { return ToString(); }
        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, IJsonNode> kv in this) parts.Add(JsonSerializer.Serialize(kv.Key) + ":" + JsonNode_Array.Text(kv.Value));
            return "{" + string.Join(",", parts) + "}";
        }
    }

    public class JsonNode_Array : List<IJsonNode>, IJsonNode
    {
        public IJsonNode GetDictItem(string key) { return null; }
        public bool AsBool() { throw new InvalidCastException("array node is not a bool"); }
        public double AsDouble() { throw new InvalidCastException("array node is not a number"); }
        public string AsString() { return ToString(); }
        public override string ToString() { return "[" + string.Join(",", ConvertAll(Text)) + "]"; }
        internal static string Text(IJsonNode n)
        {
            return n == null ? "null" : n is JsonNode_ValueString ? JsonSerializer.Serialize(n.AsString()) : n.ToString();
        }
    }

    public class JsonNode_ValueNumber : IJsonNode
    {
        public readonly double value;
        public readonly bool isBool;
        public JsonNode_ValueNumber(double value, bool isBool = false) { this.value = value; this.isBool = isBool; }
        public IJsonNode GetDictItem(string key) { return null; }
        public bool AsBool() { return value != 0; }
        public double AsDouble() { return value; }
        public string AsString() { return ToString(); }
        public override string ToString() { return isBool ? (value != 0 ? "true" : "false") : value.ToString("R", CultureInfo.InvariantCulture); }
        public static explicit operator bool(JsonNode_ValueNumber n) { return n.AsBool(); }
        public static explicit operator double(JsonNode_ValueNumber n) { return n.value; }
        public static explicit operator float(JsonNode_ValueNumber n) { return (float)n.value; }
        public static explicit operator int(JsonNode_ValueNumber n) { return (int)n.value; }
    }

    public class JsonNode_ValueString : IJsonNode
    {
        public readonly string value;
        public JsonNode_ValueString(string value) { this.value = value; }
        public IJsonNode GetDictItem(string key) { return null; }
        public bool AsBool() { return bool.Parse(value); }
        public double AsDouble() { return double.Parse(value, CultureInfo.InvariantCulture); }
        public string AsString() { return value; }
        /// <summary>The text itself, unquoted (MapEditor uses it as an asset key).</summary>
        public override string ToString() { return value; }
        public static explicit operator string(JsonNode_ValueString n) { return n == null ? null : n.value; }
    }

    public static class JsonParser
    {
        /// <summary>Parses JSON text into nodes; JSON null becomes a null node reference.</summary>
        public static IJsonNode Parse(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
                return Convert(doc.RootElement);
        }

        static IJsonNode Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonNode_Object o = new JsonNode_Object();
                    foreach (JsonProperty p in e.EnumerateObject()) o[p.Name] = Convert(p.Value);
                    return o;
                case JsonValueKind.Array:
                    JsonNode_Array a = new JsonNode_Array();
                    foreach (JsonElement i in e.EnumerateArray()) a.Add(Convert(i));
                    return a;
                case JsonValueKind.String: return new JsonNode_ValueString(e.GetString());
                case JsonValueKind.Number: return new JsonNode_ValueNumber(e.GetDouble());
                case JsonValueKind.True: return new JsonNode_ValueNumber(1, true);
                case JsonValueKind.False: return new JsonNode_ValueNumber(0, true);
                default: return null;
            }
        }
    }
}
