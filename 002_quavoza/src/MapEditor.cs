/*
 * Maps Unity component types to parsers that copy values from a JSON node onto an existing
 * component. ComponentParser is a lazily created singleton whose constructor registers parsers in
 * a dictionary keyed by each parser's parserType. Callers look a parser up with GetParser, then
 * call its Fill with the component and its JSON node. Each shown Fill casts the node to
 * JsonNode_Object and reads named fields, converting vector strings with ComponentTypeConvert and
 * meshes through AssetMgr.
 */
using UnityEngine;
using System;

using System.Collections.Generic;
using MyJson;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class ComponentParser
{
    private static ComponentParser g_this;
    private ComponentParser()
    {
        RegParser(new CParserTransform());
        RegParser(new CParserBoxCollider());
        RegParser(new CParserMeshFilter());
        RegParser(new CParserMeshRenderer());
        RegParser(new CParserMeshCollider());
        RegParser(new CParserLight());
    }
    public static ComponentParser Instance
    {
        get
        {
            // The constructor, and with it every registration, runs on first access to Instance.
            if (g_this == null)
            {
                g_this = new ComponentParser();
            }
            return g_this;
        }
    }

    private Dictionary<Type, IComponentParser> mapParser = new Dictionary<Type, IComponentParser>();
    private void RegParser(IComponentParser p)
    {
        // Indexer assignment means a later parser with the same parserType replaces an earlier one
        // instead of throwing.
        this.mapParser[p.parserType] = p;
    }

    public IComponentParser GetParser(Type type)
    {
        // Lookup is by exact type, so a subclass of a registered component type gets null and the
        // caller must handle it.
        if (!this.mapParser.ContainsKey(type))
        {
            return null;
        }
        return this.mapParser[type];
    }
}

[System.Reflection.ObfuscationAttribute(Exclude = true)]
class CParserMeshCollider : IComponentParser
{
    public Type parserType
    {
        get
        {
            // This parser is keyed under BoxCollider, so GetParser(typeof(BoxCollider)) returns it
            // and its Fill casts to BoxCollider.
            return typeof(UnityEngine.BoxCollider);
        }
    }
    public void Fill(Component com, IJsonNode json)
    {
        var target = com as UnityEngine.BoxCollider;
        var jsonCom = json as JsonNode_Object;

        // isTrigger comes from a number node cast to bool; center and size come from vector
        // strings.
        target.isTrigger = (bool)(jsonCom["isTrigger"] as JsonNode_ValueNumber);
        target.center = ComponentTypeConvert.StringToVector3((string)(jsonCom["center"] as JsonNode_ValueString));
		target.size = ComponentTypeConvert.StringToVector3((string)(jsonCom["size"] as JsonNode_ValueString));

    }
}

[System.Reflection.ObfuscationAttribute(Exclude = true)]
class CParserBoxCollider : IComponentParser
{
    public Type parserType
    {
        get
        {
            // Keyed under MeshCollider, so this Fill receives MeshCollider components.
            return typeof(UnityEngine.MeshCollider);
        }
    }
    public void Fill(Component com, IJsonNode json)
    {
        var target = com as UnityEngine.MeshCollider;
        var jsonCom = json as JsonNode_Object;
        target.isTrigger = (bool)(jsonCom["isTrigger"] as JsonNode_ValueNumber);
        // The mesh node's string form is the name passed to AssetMgr; convex and
        // smoothSphereCollisions are read through GetDictItem and AsBool rather than indexer
        // casts.
        target.sharedMesh = AssetMgr.Instance.GetMesh(jsonCom["mesh"].ToString());
        target.convex = json.GetDictItem("convex").AsBool();
        target.smoothSphereCollisions = json.GetDictItem("smoothSphereCollisions").AsBool();
    }
}

[System.Reflection.ObfuscationAttribute(Exclude = true)]
class CParserMeshFilter : IComponentParser
{
    public Type parserType
    {
        get
        {
            return typeof(UnityEngine.MeshFilter);
        }
    }

    public void Fill(Component com, IJsonNode json)
    {
        var target = com as UnityEngine.MeshFilter;
        var jsonCom = json as JsonNode_Object;

        target.sharedMesh = AssetMgr.Instance.GetMesh(jsonCom["mesh"].ToString());
    }

}

[System.Reflection.ObfuscationAttribute(Exclude = true)]
class CParserTransform : IComponentParser
{
    public Type parserType
    {
        get
        {
            return typeof(UnityEngine.Transform);
        }
    }

    public void Fill(Component com, IJsonNode json)
    {
        Transform target = com as Transform;
        JsonNode_Object jsonCom = json as JsonNode_Object;

        // Keys P, R and S hold local position, Euler rotation in degrees and local scale, each as
        // a vector string.
        target.localPosition = ComponentTypeConvert.StringToVector3((string)(jsonCom["P"] as JsonNode_ValueString));
        target.localEulerAngles = ComponentTypeConvert.StringToVector3((string)(jsonCom["R"] as JsonNode_ValueString));
        target.localScale = ComponentTypeConvert.StringToVector3((string)(jsonCom["S"] as JsonNode_ValueString));
    }
}
