// Stand-in for C#Light (the CSLE script engine, with its CLRSharp companion) and the ScriptMgr glue that loads the
// game's script project, not the engine: a script engine that no registry serves and that would far outgrow its
// callers. There is no script compiler here: the environment knows only the script types registered with RegType
// (LoadProject registers none), so GetTypeByKeywordQuiet answers null for every unknown script and YXClass_h /
// YXBaseUnityScript_h run without a script behind them. A registered type builds instances whose members are
// named values and calls the functions registered on it.
using System;
using System.Collections.Generic;

namespace CSLE
{
    public class CLS_Content
    {
        public class Value
        {
            public Type type;
            public object value;
        }

        /// <summary>The script type and instance that member calls made through this context resolve against.</summary>
        public ICLS_Type CallType;
        public SInstance CallThis;
    }

    public class SInstance
    {
        public ICLS_Type type;
        /// <summary>Named members; reading a name not yet present adds it (empty).</summary>
        public readonly MemberTable member = new MemberTable();

        public class MemberTable : Dictionary<string, CLS_Content.Value>
        {
            public new CLS_Content.Value this[string name]
            {
                get
                {
                    CLS_Content.Value v;
                    if (!TryGetValue(name, out v)) base[name] = v = new CLS_Content.Value();
                    return v;
                }
                set { base[name] = value; }
            }
        }
    }

    public interface ICLS_TypeFunction
    {
        CLS_Content.Value New(CLS_Content content, IList<CLS_Content.Value> _params);
        CLS_Content.Value MemberCall(CLS_Content content, object _this, string func, IList<CLS_Content.Value> _params);
    }

    public interface ICLS_Type
    {
        string keyword { get; }
        ICLS_TypeFunction function { get; }
    }

    public delegate CLS_Content.Value ScriptFunction(CLS_Content content, SInstance _this, IList<CLS_Content.Value> _params);

    /// <summary>A script class: a keyword and its functions (a function missing from it is a call that does nothing).</summary>
    public class SType : ICLS_Type, ICLS_TypeFunction
    {
        public readonly Dictionary<string, ScriptFunction> functions = new Dictionary<string, ScriptFunction>();
        public SType(string keyword) { this.keyword = keyword; }
        public string keyword { get; private set; }
        public ICLS_TypeFunction function { get { return this; } }

        public CLS_Content.Value New(CLS_Content content, IList<CLS_Content.Value> _params)
        {
            SInstance inst = new SInstance { type = this };
            ScriptFunction ctor;
            if (functions.TryGetValue(keyword, out ctor)) ctor(content, inst, _params);
            return new CLS_Content.Value { type = typeof(SInstance), value = inst };
        }

        public CLS_Content.Value MemberCall(CLS_Content content, object _this, string func, IList<CLS_Content.Value> _params)
        {
            ScriptFunction f;
            return functions.TryGetValue(func, out f) ? f(content, _this as SInstance, _params) : null;
        }
    }

    public class CLS_Environment
    {
        readonly Dictionary<string, ICLS_Type> types = new Dictionary<string, ICLS_Type>();
        public void RegType(ICLS_Type type) { types[type.keyword] = type; }
        /// <summary>The script type named keyword, or null.</summary>
        public ICLS_Type GetTypeByKeywordQuiet(string keyword)
        {
            ICLS_Type t;
            return keyword != null && types.TryGetValue(keyword, out t) ? t : null;
        }
        public CLS_Content CreateContent() { return new CLS_Content(); }
    }
}

namespace CLRSharp
{
    /// <summary>CLRSharp (the IL interpreter shipped beside C#Light) is only imported by the game; nothing of it is used.</summary>
    static class CLRSharpNamespace { }
}

/// <summary>The game's script-engine glue: one environment, and the script project load.</summary>
public class ScriptMgr
{
    static ScriptMgr instance;
    public static ScriptMgr Instance { get { return instance ?? (instance = new ScriptMgr()); } }
    public readonly CSLE.CLS_Environment env = new CSLE.CLS_Environment();
    public bool projectLoaded { get; private set; }

    /// <summary>
    /// Would compile the script project (from the real or the editor path); without a compiler it only marks the
    /// project loaded, so only types registered with env.RegType exist.
    /// </summary>
    public void LoadProject(bool useTruePath)
    {
        projectLoaded = true;
    }
}
