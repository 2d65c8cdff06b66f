// Stand-in for the component-parser family of the scene-export tools MapEditor.cs comes from (IComponentParser,
// ComponentTypeConvert, AssetMgr and the parsers MapEditor registers but does not define), not those tools: parsers
// fill a component from its MyJson node; AssetMgr loads the named assets through Resources and keeps them.
using System;
using System.Collections.Generic;
using System.Globalization;
using MyJson;
using UnityEngine;

public interface IComponentParser
{
    Type parserType { get; }
    void Fill(Component com, IJsonNode json);
}

public static class ComponentTypeConvert
{
    /// <summary>Reads "x,y,z", with or without the brackets of Vector3.ToString().</summary>
    public static Vector3 StringToVector3(string s)
    {
        float[] v = Floats(s, 3);
        return new Vector3(v[0], v[1], v[2]);
    }

    /// <summary>Reads "r,g,b[,a]" (0..1), with or without the "RGBA(...)" of Color.ToString().</summary>
    public static Color StringToColor(string s)
    {
        float[] v = Floats(s.Replace("RGBA", ""), 4, 1f);
        return new Color(v[0], v[1], v[2], v[3]);
    }

    static float[] Floats(string s, int count, float missing = 0f)
    {
        string[] parts = s.Trim().TrimStart('(').TrimEnd(')').Split(',');
        float[] v = new float[count];
        for (int i = 0; i < count; i++) v[i] = i < parts.Length ? float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture) : missing;
        return v;
    }
}

public class AssetMgr
{
    static AssetMgr instance;
    public static AssetMgr Instance { get { return instance ?? (instance = new AssetMgr()); } }

    readonly Dictionary<string, UnityEngine.Object> loaded = new Dictionary<string, UnityEngine.Object>();

    /// <summary>The asset at Resources path name (loaded once); null when there is none.</summary>
    T Get<T>(string name) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(name)) return null;
        string key = typeof(T).Name + ":" + name;
        UnityEngine.Object o;
        if (!loaded.TryGetValue(key, out o) || o == null) loaded[key] = o = Resources.Load(name, typeof(T));
        return o as T;
    }

    public Mesh GetMesh(string name) { return Get<Mesh>(name); }
    public Material GetMaterial(string name) { return Get<Material>(name); }
}

/// <summary>Keys: "castShadows", "receiveShadows" (bools) and "materials" (array of material names).</summary>
public class CParserMeshRenderer : IComponentParser
{
    public Type parserType { get { return typeof(MeshRenderer); } }

    public void Fill(Component com, IJsonNode json)
    {
        MeshRenderer target = com as MeshRenderer;
        JsonNode_Object jsonCom = json as JsonNode_Object;
        if (jsonCom["castShadows"] != null) target.castShadows = jsonCom["castShadows"].AsBool();
        if (jsonCom["receiveShadows"] != null) target.receiveShadows = jsonCom["receiveShadows"].AsBool();
        JsonNode_Array mats = jsonCom["materials"] as JsonNode_Array;
        if (mats == null) return;
        Material[] list = new Material[mats.Count];
        for (int i = 0; i < list.Length; i++) list[i] = AssetMgr.Instance.GetMaterial(mats[i].AsString());
        target.sharedMaterials = list;
    }
}

/// <summary>
/// Keys: "color" ("r,g,b,a"), "intensity", "range". The engine stand-in has no Light (the game itself uses none), so the
/// type is found by name and filled by reflection; without it the parser sits under its own type, which no component has.
/// </summary>
public class CParserLight : IComponentParser
{
    static readonly Type light = typeof(Component).Assembly.GetType("UnityEngine.Light");
    public Type parserType { get { return light ?? typeof(CParserLight); } }

    public void Fill(Component com, IJsonNode json)
    {
        JsonNode_Object jsonCom = json as JsonNode_Object;
        if (jsonCom["color"] != null) Set(com, "color", ComponentTypeConvert.StringToColor(jsonCom["color"].AsString()));
        if (jsonCom["intensity"] != null) Set(com, "intensity", (float)jsonCom["intensity"].AsDouble());
        if (jsonCom["range"] != null) Set(com, "range", (float)jsonCom["range"].AsDouble());
    }

    static void Set(Component com, string name, object value)
    {
        System.Reflection.PropertyInfo p = com.GetType().GetProperty(name);
        if (p != null) { p.SetValue(com, value); return; }
        System.Reflection.FieldInfo f = com.GetType().GetField(name);
        if (f != null) f.SetValue(com, value);
    }
}
