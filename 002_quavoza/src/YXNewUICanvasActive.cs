/*
 * Hides the scene canvas while it has no children and shows it when it has any. It reads the child
 * count every frame but calls SetActive only when the count changes.
 */
using UnityEngine;
using yxgamemiddle;
//自动控制画布的隐藏与显示
public class YXNewUICanvasActive : MonoBehaviour
{
    private int oldChild;
    private Transform cameraTransform;
   private void Awake()
    {
        // -1 differs from any real child count, so the first Update always applies.
        oldChild = -1;
        Canvas cvs= quavoza.paintCanvas.getCanvas(ECanvasType.Scene);
        if (cvs != null)
        {
            cameraTransform = cvs.transform;
        }
    }
	void Start () {
	
	}
	
	void Update () {
        if (cameraTransform != null)
        {
            int cameraChildCount = cameraTransform.childCount;
            if (cameraChildCount != oldChild)
            {
                cameraTransform.gameObject.SetActive(cameraChildCount > 0);
                oldChild = cameraChildCount;
            }

        }
	}
}
