/*
 * Switches the global IMGUI skin by index, loading each skin asset on first use and caching it in
 * a static array. Index 0 is never cached and assigns null to GUI.skin.
 */
using UnityEngine;
using quavoza;
using ICSharpCode.SharpZipLib.Zip;

public class YXGUISkin : MonoBehaviour
{
    static UnityEngine.GUISkin[] guiSkins = new UnityEngine.GUISkin[10];
    static int GUISkinIndex = 0;
    void Start()
    {

    }


    void Update()
    {

    }

    public static void setSkin(int type)
    {
        switch (type)
        {
        default:
            // Reapplying the current index does nothing; outside case 0, type must be 1 to 9 or
            // the array lookup throws.
            if (GUISkinIndex != type)
            {
                if (guiSkins[type] == null)
                {
                    guiSkins[type] = (GUISkin)yxpublic.Resources_Load("GuiSkin/GUISkin" + type, yxpublic.hzguiskin);
                }
                GUI.skin = guiSkins[type];
                GUISkinIndex = type;
            }
            break;
        case 0:
            GUISkinIndex = type;
            GUI.skin = null;
            break;
        }
    }
}
