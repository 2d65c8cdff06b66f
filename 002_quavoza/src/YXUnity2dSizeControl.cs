/*
 * Scales an object to the camera named by cameraType and moves the object to the layer of the same
 * name. It also gives the SpriteRenderers of the object and all its descendants one sorting layer
 * and order. Start does both.
 */
using UnityEngine;
using quavoza;
//-------------------------------
/**
 * 2d和ui的显示和镜头的联系
 */
public class YXUnity2dSizeControl : MonoBehaviour {

	public enum Camera_TYPE
	{
		YX2DGUI,
		SceneCamera2D,
	}
	public Camera_TYPE cameraType ;
	public int sortingLayerID = 0;
	public int orderLayer = 0;
	public Vector3 scaleSize = Vector3.one;
	// Use this for initialization
	void Start () {
		scaleToCamera (null);
		setAllItemOrderLayer (gameObject);
	}

	void Update () {
	
	}

	/**
	 * 设置物体有一个图层的所有显示都在一个层面上
	 * @scenObject 物体
	 */
	public void setAllItemOrderLayer(GameObject scenObject)
	{
		SpriteRenderer sr = scenObject.GetComponent<SpriteRenderer>();
		if (sr != null) {
			sr.sortingOrder = orderLayer;
			sr.sortingLayerID = sortingLayerID;
		}
		foreach(Transform trans in scenObject.transform)
		{
			SpriteRenderer vsr = trans.GetComponent<SpriteRenderer>();
			if (vsr != null) {
				vsr.sortingOrder = orderLayer;
				vsr.sortingLayerID = sortingLayerID;
			}
			// Each child is set in this loop and again at the top of its own call. The recursion
			// reaches every descendant.
			setAllItemOrderLayer(trans.gameObject);
		}
	}

	#region 自动调整到2dui和2dm的镜头下的大小（代码将会考虑摆放在一个正确大小的层级）
	/**
	 * 把一张长1450象素宽10象素的图,摆放在有一个宽度正好1450象素的镜头
	 *  放置后的结果 ，结果是不象素变形，且能全部显示图片的状态
	 */
	public void scaleToCamera(Camera camera)
	{
		string s = cameraType.ToString ();
		if (camera == null)
		{
			if (s == null )
				return;
			camera = MathC.getCamera(s);
		}
		float k = YXMeshArray.TransformSizeFromScreenToWorld ( camera);
		Vector3 ss = scaleSize;
		// The stored scaleSize is multiplied by the camera factor k. For example, (1,1,1) with k 2
		// gives a local scale of (2,2,2).
		ss *= k;
		transform.localScale = ss;//宽高的大小是镜头的大小
		MathC.setLayer (gameObject, MathC.getNameToLayer(s),true);
	}
	#endregion
}
