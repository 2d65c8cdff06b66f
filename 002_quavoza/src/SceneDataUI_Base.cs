/*
 * Builds UI screen objects on demand from a list of type names, chosen by position in that list.
 * setUiTo goes straight to createUISP, which turns the name at selectIndex into a type, constructs
 * it with the owning Scene, and caches it in the shared SceneDataUI.UISP_INDEX array so later
 * calls reuse it. The constructor reads sd, sd.scen and gui from the given SceneDataUI, so those
 * must already be set.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
////////////////////////////////
using System.Security.Cryptography;

using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Events;
///////////////////////////////////
using quavoza;

[System.Reflection.Obfuscation(Exclude = true)]
public class SceneDataUI_Base : SceneDataUIInterFace 
{
    public Scene scen;
    public SceneData sd;
    public GameUi gui;
    public SceneDataUI sdui;
    public YXbaseInterFace[] UISP_INDEX;
    public SceneDataUI_Base(SceneDataUI sd1)
    {
        sdui = sd1;
        sd = sd1.sd;
        scen = sd.scen;
        gui = sdui.gui;
    }
    //-------------------
    public override void init()
    {
        
    }
    //--------------
    public override void dispose()
    {
        
    }
    //--------
    public bool createUISP(int selectIndex) 
    {
        // The name list comes from mvs.loadObject(281). A null result makes the method return
        // false without creating anything.
        string[] strs = (string[])quavoza.mvs.loadObject(281);
        if (strs != null)
        {
            for (int index = 0; index < strs.Length; ++index)
            {
                try
                {
                    int tpIndex = (index);
                    if (tpIndex == selectIndex)
                    {
                        string uisp_select_name_t = strs[index].Trim();
                        // Type.GetType needs an assembly-qualified name unless the type is in the
                        // calling assembly or mscorlib. If it returns null, CreateInstance throws
                        // and the catch logs the error.
                        Type cls = Type.GetType(uisp_select_name_t);
                        if (sdui.UISP_INDEX[selectIndex] == null)
                        {
                            // The type needs a public constructor that takes a single Scene
                            // argument. A slot that is already filled is kept and still reports
                            // true.
                            object uisp_select_c = Activator.CreateInstance(cls, new object[] { scen });
                            sdui.UISP_INDEX[selectIndex] = (YXbaseUIInterFace)uisp_select_c;
                        }
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged and the loop moves on, but no later index can equal
                    // selectIndex, so the call then returns false.
                    Debuger.Log(ex.Message.ToString(), (Debuger.USER)(-1));
                }
            }
        }
        // Also reached when selectIndex is negative or not below the length of the name list.
        return false;
    }
    //-------
    public override bool setUiTo(int selectIndex, int clearCurUI, bool setpChangeIng = false, Delegate sendNews1 = null) 
    {
        return createUISP(selectIndex);
    }
    //--------------
    public override bool changeOver() 
    {
        // The UI is switched to newspIndex with clear mode 2 before the scene's step change is
        // signalled.
        sdui.setUiTo(sdui.newspIndex, 2, false, true, null, false);
        scen.stepChage(false);
        return true;
    }
    //--------------
    public override bool changOvering() 
    {
        return false;
    }
    //--------------
    public override bool canShowScenMap(ref bool useDefault) 
    {
        useDefault = false;
        // Always returns false and always sets useDefault to false. Only scene types other than 0
        // also clear scen.showMap.
        if (scen.pc.getSceneType() == 0) 
        {
            return false;
        }
        scen.showMap = false;
        return false;
    }
}
