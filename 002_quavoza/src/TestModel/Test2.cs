/*
 * Reads assembly bytes from Resources/MyBytes/TestModel, loads them, creates TestModel.Class1
 * through the Model.IO.IClass1 interface, and logs whether creation returned null along with the
 * HelloWord result. The loaded assembly sits in a static field shared by every instance. Creat
 * reloads it only when that field is empty or the loaded assembly's simple name differs from the
 * Namespace argument. UnLoadDll clears the field.
 */
using System;
using System.Reflection;
using UnityEngine;
using quavoza;

namespace TestModel
{
    public class Class1 : Model.IO.IClass1
    {
        public string HelloWord()
        {
            return "Hellp Word ! /r/n";
        }
    }
}


public class Test2 : MonoBehaviour
{
    static System.Reflection.Assembly MyAssembly;
    void Start()
    {
        InputStream dllStream = new InputStream("Resources/MyBytes/TestModel", 0);
        byte[] dllBytes = dllStream.getBytes();
        Model.IO.IClass1 RTC = Creat<Model.IO.IClass1>("TestModel.dll", "TestModel", "TestModel.Class1", null, dllBytes);
        Log.p(RTC==null);
        Log.p(Test(RTC));
        dllStream.close();

    }
    public static string Test(Model.IO.IClass1 ClassA)
    {
            return ClassA.HelloWord();
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void UnLoadDll()
    {
        MyAssembly = null;
    }
    public T Creat<T>(string lpFileName, string Namespace, string FullClassName, object[] args,byte[] dllBytes)
    {
        object obj = null;
        try
        {
            if (MyAssembly == null|| MyAssembly.GetName().Name!=Namespace)
                MyAssembly = System.Reflection.Assembly.Load(dllBytes);//!转换为程序集
            // CreateInstance is called with ignoreCase true. If no type matches it returns null,
            // and the cast to an interface type then yields null.
            obj = MyAssembly.CreateInstance(FullClassName, true, System.Reflection.BindingFlags.Default, null, args, System.Globalization.CultureInfo.CurrentCulture, null);
        }
        catch (System.NullReferenceException ex)
        {
            throw ex;
        }
        return (T)obj;
    }
}
