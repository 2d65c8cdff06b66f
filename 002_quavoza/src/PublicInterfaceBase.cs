/*
 * Holds shared static state, plus a helper that builds the interface array for a SceneDataUI.
 */
using UnityEngine;
using UnityEngine.UI;

//===============================================
///<description> UI接口</description>
//===============================================
public class PublicInterfaceBase
{
        //由于它的进度完全由游戏发送的消息决定
    public static bool               localGame      ;
    public static object             tempPublicObject;

    public static int SceneDataUI_MAXMAN = 1;
    
    public static void SceneDataUI_initSceneDataUIInterFace(SceneDataUI sdu, ref SceneDataUIInterFace[] uiInterFace){
        // The caller's array is replaced by a new one with SceneDataUI_MAXMAN slots. Only slot 0
        // is filled, so a count above 1 leaves the later slots null.
        uiInterFace = new SceneDataUIInterFace[SceneDataUI_MAXMAN];
        uiInterFace[0] = new SceneDataUI_yuanx(sdu);
    }
}
