using UnityEngine;

/// <summary>
/// A component whose behaviour is the C#Light script named scriptName ("Foo_h" runs script class
/// "Foo"). The script instance is made on Start and gets Start and Update forwarded to it.
/// </summary>
public class YXBaseUnityScript_h : MonoBehaviour
{
    public string scriptName;
    public YXClass_h yxclass;

    public virtual void Start()
    {
        yxclass = new YXClass_h(scriptName ?? GetType().Name, gameObject, this);
        yxclass.Start();
    }

    public virtual void Update()
    {
        if (yxclass != null) yxclass.Update();
    }

    /// <summary>Calls a script method by name, making the script instance first if Start has not run.</summary>
    protected void callScript(string func)
    {
        if (yxclass == null) Start();
        yxclass.call(func);
    }
}
