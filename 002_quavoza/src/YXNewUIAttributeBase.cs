/*
 * Keeps a UI element, alignObject, lined up over this object's sprite on screen. Start fills in a
 * scene camera if none was assigned and then calls the virtual createObject. The base createObject
 * only makes sure the shared static root object exists, and subclasses build or resize alignObject
 * there. Each frame, Update converts the transform's world position with WorldToGUIPoint and
 * writes it to alignObject's anchoredPosition with y negated and offPos added. Enabling, disabling
 * and destroying this component are passed on to alignObject.
 */
using UnityEngine;
using System;
using yxgamemiddle;
using UnityEngine.UI;
[RequireComponent(typeof(SpriteRenderer))]
public class YXNewUIAttributeBase : MonoBehaviour {
    /// <summary>
    /// Shared by all instances and built once by createRootObject; some subclasses parent their UI
    /// items under it.
    /// </summary>
    public static GameObject UIAttributeBaseObject;
    public GameObject alignObject;
    public GameObject templetObject;
    public Camera sceneCamera;
    public Vector3 templetObjectSize = Vector3.one;
    public Vector2 offPos;
    public Action<object> setObjectCallBack;
    virtual public  void Start() {
        if (sceneCamera == null)
        {
            // Fallback used only when no camera was set in the inspector: the camera is found by
            // its hierarchy path.
            sceneCamera = GameObject.Find("initGame/SceneCamera2D").GetComponent<Camera>();
        }

        createObject();
	}
	virtual public void Update () {
        Vector3 pos=quavoza.YXMeshArray.WorldToGUIPoint(sceneCamera,transform.position);
        RectTransform rtf = alignObject.GetComponent<RectTransform>();
        // Update needs alignObject to have been set by createObject. The point's y is negated, so
        // pos (200, 150) with offPos (0, 10) gives an anchored position of (200, -140).
        rtf.anchoredPosition = new Vector2(pos.x,-pos.y) + offPos;
	}
    /// <summary>
    /// 设置是否激活
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    virtual public void SetActive(bool active) {
        if (alignObject != null) {
            alignObject.SetActive(active);
        }
    }
    static public  void createRootObject() {
        // Built only the first time; later calls and other instances reuse the same static object.
        if (UIAttributeBaseObject == null)
        {//创建备用object
            UIAttributeBaseObject = YXNewUIExtendAttribute.createItem(YXNewUIExtendAttribute.ITEM_TYPE.NULL);
            UIAttributeBaseObject.transform.SetParent(quavoza.paintCanvas.getCanvasTransform(0,ECanvasType.Scene));
            UIAttributeBaseObject.transform.position = new Vector3(0, 0, 100);
            RectTransform rtf = UIAttributeBaseObject.GetComponent<RectTransform>();
            rtf.anchoredPosition = Vector2.zero;
            UIAttributeBaseObject.transform.localScale = Vector3.one;
            UIAttributeBaseObject.name = "UIAttributeBaseObject";
        }
    }
    //创建一个对象
    virtual public void createObject() {
        createRootObject();
    }
    virtual public void OnDestroy() {
        if (alignObject != null)
        {
            quavoza.yxpublic.Destroy(alignObject);
        }
    }
    void OnEnable() {
        if (alignObject != null)
        {
            alignObject.SetActive(true);
        }
    }
    void OnDisable() {
        if (alignObject != null)
        {
            alignObject.SetActive(false);
        }
    }
}
