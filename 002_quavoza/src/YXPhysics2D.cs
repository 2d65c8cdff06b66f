/*
 * Static 2D helpers built on Unity's Physics2D: rays and casts between two points, mouse-to-world
 * conversion, picking the collider under the mouse, and drawing a debug line. getMousePos and
 * getSelection use YXCanvas.canvas.camera2d when no camera is given.
 */
using UnityEngine;
using quavoza;

/// <summary>
/// 2d物理系统
/// </summary>
public class YXPhysics2D
{


    public static Ray getRay(Vector3 startPos, Vector3 endPos)
    {
        // Only the direction is kept; Ray normalizes it, so the distance between the two points is
        // lost.
        Vector3 t_pos = endPos - startPos;
        Ray ray = new Ray(startPos, t_pos);
        return ray;

    }
    public static Vector3 getMousePos(Camera ca = null)
    {
        if (ca == null)
        {
            ca = YXCanvas.canvas.camera2d;
        }
        Vector3 startPos = ca.ScreenToWorldPoint(Input.mousePosition);
        return startPos;
    }
    #region // 射线检测
    public static RaycastHit2D[] getLinecastAll(Vector3 startPos, Vector3 endPos)
    {
        return Physics2D.LinecastAll(startPos, endPos);
    }
    public static RaycastHit2D getLinecast(Vector3 startPos, Vector3 endPos)
    {
        return Physics2D.Linecast(startPos, endPos);
    }
    /// <summary>
    /// Unlike the linecasts, these raycasts are not limited to the segment: endPos sets only the
    /// direction, and hits beyond it are returned too. The Vector3 arguments are narrowed to
    /// Vector2, dropping z.
    /// </summary>
    public static RaycastHit2D[] getRaycastAll(Vector3 startPos, Vector3 endPos)
    {
        Vector3 t_pos = endPos - startPos;
        return Physics2D.RaycastAll(startPos, t_pos);
    }
    public static RaycastHit2D getRaycast(Vector3 startPos, Vector3 endPos)
    {

        Vector3 t_pos = endPos - startPos;

        return Physics2D.Raycast(startPos, t_pos);
    }
    #endregion

    #region


    /// <summary>
    /// 获得鼠标点击的对象
    /// </summary>
    public static void getSelection(ref GameObject selectObject, int onlyMouseButtonDownType = 0, Camera ca = null)
    {
        //区分首次点击还是持续点击，  1 持续点击
        bool check = false;
        // Mode 0 checks only the frame the button goes down, 1 checks every frame it is held, 2
        // checks the release frame, and any other value always checks.
        switch (onlyMouseButtonDownType)
        {
            case 0:
                if (YXInput.GetMouseButtonDown(0))
                {
                    check = true;
                }
                break;
            case 1:
                if (YXInput.GetMouseButton(0))
                {
                    check = true;
                }
                break;
            case 2:
                if (YXInput.GetMouseButtonUp(0))
                {
                    check = true;
                }
                break;
            default:
                check = true;
                break;
        }
        // On this return and on the rect check below, selectObject keeps whatever it held before;
        // it changes only once a ray is cast.
        if (!check)
            return;


        //如果点击的区域在paint 区域外 不发射射线
        if (paintCanvas.pointScreenRect != null)
        {
            float x = YXInput.mousePosition.x;
            // Subtracts the mouse y from yxpublic.pheight(true) so it is measured from the top
            // before it is tested against pointScreenRect.
            float y = yxpublic.pheight(true) - YXInput.mousePosition.y;

            if (!MathC.pointAndRectisCollide(x, y, paintCanvas.pointScreenRect))
                return;

        }

        if (ca == null)
        {
            ca = YXCanvas.canvas.camera2d;
        }

        Vector2 cs = ca.ScreenToWorldPoint(YXInput.mousePosition);
        // A zero direction makes Physics2D.Raycast report a collider that contains the point
        // itself, which picks whatever lies under the cursor.
        var ray = Physics2D.Raycast(cs, new Vector2(0,0));

        if (ray.collider != null)
            selectObject = ray.transform.gameObject;
        else
            selectObject = null;
    }
    #endregion
    /// <summary>
    /// 绘制线段需要给gameobject添加LineRenderer组件
    /// </summary>
    public static void drawLine(GameObject go, Vector3 startPos, Vector3 endPos, float time)
    {
        if (go == null)
            return;
        LineRenderer lineRenderer = go.GetComponent<LineRenderer>();
        // Only a newly added LineRenderer is passed to yxpublic.Destroy with time; an existing one
        // is reused without a new timer.
        if (lineRenderer == null)
        {
            lineRenderer = go.AddComponent<LineRenderer>();
            yxpublic.Destroy(lineRenderer, false, time);
        }

        Vector3 goPos = go.transform.position;//以go的远点做对其的参考
        startPos.z = endPos.z = goPos.z - 0.01f;//不能改变z轴，因为改变z轴会导致相机2d射线检测出错
        lineRenderer.SetWidth(0.01f, 0.01f);
        lineRenderer.SetPosition(0, startPos);
        lineRenderer.SetPosition(1, endPos);
        lineRenderer.SetColors(Color.red, Color.red);
        // A new material is created on every call.
        lineRenderer.sharedMaterial = new Material(Shader.Find("Sprites/Default"));

        lineRenderer.castShadows = false;                                              
        lineRenderer.receiveShadows = false;                                            
        lineRenderer.useLightProbes = false;                                            
    }

}
