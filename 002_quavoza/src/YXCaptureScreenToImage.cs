/*
 * Captures the screen through paintCanvas.CaptureScreenToImage. Each of its two context-menu
 * entries starts a capture with a different callback method, and both pass 2 and null as the
 * remaining arguments. Start resets the captureImage flag and builds image and data output paths
 * under Application.dataPath.
 */
using UnityEngine;
using quavoza;
/// <summary>
/// ExecuteInEditMode makes Start run in the editor too, so the paths are set there as well.
/// </summary>
[ExecuteInEditMode]
public class YXCaptureScreenToImage : MonoBehaviour {
    public bool captureImage = false;
    [HideInInspector]
    public string imgPath;
    [HideInInspector]
    public string dataPath;
    public void CaptureScreenToImage()
    {
        paintCanvas.CaptureScreenToImage(captureImageBack, 2, null);
    }
    void Start () {

        captureImage = false;
        imgPath = Application.dataPath +"/persistentDataPath/test/captureImage.png";
        dataPath = Application.dataPath + "/persistentDataPath/test/captureImage.bytes";
    }
    [ContextMenu("截取屏幕为一张图片")]
    void DoSomething()
    {
        CaptureScreenToImage();
        
    }
    [ContextMenu("截取屏幕为一张图片(使用自定义相机)")]
    void DoSomething2()
    {
        paintCanvas.CaptureScreenToImage(captureImageBack2, 2, null);
    }
    // Update is called once per frame
    void Update () {
    }

    void OnDrawGizmos()
    {

    }
    public Camera userCamera;
    public void captureImageBack2(object screenImage, object obj)
    {
    }
    public void captureImageBack(object screenImage, object obj)
    {
    }
    
}
