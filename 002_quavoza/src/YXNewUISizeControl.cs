/*
 * Scales a UI root so its local scale equals the bound camera's pixel size divided by ScreenSize
 * on each axis. It also puts the whole hierarchy on the layer named after the chosen camera type.
 * The camera is looked up by the enum name through MathC.getCamera. Update rebinds when cameraType
 * changes and rescales when the camera's pixel size changes. A context-menu command sets world z
 * to 100 on every node of the hierarchy.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using quavoza;
using Assets.Scripts;

[ExecuteInEditMode]
public class YXNewUISizeControl : MonoBehaviour
{
    public enum Camera_TYPE
    {
        YX2DGUI,
        SceneCamera2D,
    }

    UnityEngine.Object singleImageFolderObject_ = null;
    UnityEngine.Object allimgbytesPathObject_ = null;
    public string singleImageFolder;//使用独立图片的文件夹
    public string allimgbytesPath;//使用bystes文件存储的图片
    public Camera_TYPE cameraType = Camera_TYPE.YX2DGUI;
    Camera camera;

    Camera_TYPE oldCameraType = Camera_TYPE.YX2DGUI;

    [HideInInspector]
    public Vector2 ScreenSize = new Vector2(1, 1);
    Vector2 cameraSize = new Vector2(1, 1);//屏幕大小
    Vector2 oldCameraSize = new Vector2(1, 1);//屏幕大小

    // Use this for initialization
    void Awake()
    {
        Transform transform = this.GetComponent<Transform>();
        if (transform != null)
        {
            transform.localScale = Vector3.one;
        }

    }
    // Use this for initialization
    void Start()
    {
        scaleToCamera(cameraType, null);
    }

    void Update()
    {
        if (camera == null)
        {
            return;
        }
        if (oldCameraType != cameraType)
        {
            scaleToCamera(cameraType, null);
        }
        cameraSize.x = camera.pixelWidth;
        cameraSize.y = camera.pixelHeight;
        if (oldCameraSize != cameraSize)
        {
            Vector3 v3Rate = getScaleRate(false);
            transform.localScale = v3Rate;
            oldCameraSize = cameraSize;
        }
    }

    public Vector2 getCameraSize()
    {
        return cameraSize;
    }

    /// <summary>
    /// Example: ScreenSize 1280×720 on a 1920×1080 camera gives 1.5, 1.5; the reversed form gives
    /// the inverse, about 0.667.
    /// </summary>
    public Vector3 getScaleRate(bool reversed = false)
    {
        if (reversed)
        {
            Vector3 v4 = new Vector3(ScreenSize.x / cameraSize.x, ScreenSize.y / cameraSize.y, 1);
            return v4;
        }
        Vector3 v3 = new Vector3(cameraSize.x / ScreenSize.x, cameraSize.y / ScreenSize.y, 1);
        return v3;
    }

    public void scaleToCamera(Camera_TYPE cameraType, Camera camera)
    {
        string strCameraType = cameraType.ToString();
        this.cameraType = cameraType;
        oldCameraType = cameraType;
        // A null camera means it is looked up by the enum's name, and the same name picks the
        // layer below.
        if (camera == null)
        {
            if (strCameraType == null)
            {
                return;
            }

            camera = MathC.getCamera(strCameraType);
        }
        this.camera = camera;

        cameraSize = new Vector2(camera.pixelWidth, camera.pixelHeight);
        oldCameraSize = cameraSize;
        Vector3 v3 = getScaleRate();
        transform.localScale = v3;
        MathC.setLayer(gameObject, MathC.getNameToLayer(strCameraType), true);
    }

    [ContextMenu("设置z坐标为0")]
    public void DoSomething()
    {
        setTransform(transform);
    }

    /// <summary>
    /// Walks depth-first: the node itself, then each child recursively.
    /// </summary>
    public void setTransform(Transform transform)
    {
        setTransform2(transform);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tf = transform.GetChild(i);
            setTransform(tf);
        }
    }

    void setTransform2(Transform tf)
    {
        Vector3 v3 = tf.position;
        v3.z = 100;//默认y世界坐标系为0 z世界坐标为100 为ui显示层
        tf.position = v3;
    }
}
