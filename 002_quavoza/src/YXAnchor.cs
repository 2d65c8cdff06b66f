/*
 * Finds or builds a child named "yxanchors" under the given object, holding four empty anchor
 * objects named after the ANCHOR_TYPE values.
 */
using UnityEngine;

public class YXAnchor  {

	/// <summary>
	/// The values follow allAnchors' order, so casting an ANCHOR_TYPE to int indexes its anchor
	/// object.
	/// </summary>
	public enum ANCHOR_TYPE{
		centerAnchor,//canvas中心点的锚点 
		leftTopAnchor,//界面左上角的锚点
		rightBottomAnchor,//界面右下角的锚点
		curAnchor//当前物体的锚点
	};

    [HideInInspector]
	public GameObject[] allAnchors=null;//锚点数组
    [HideInInspector]
    public GameObject anchors = null;//所有锚点的父物体

	public YXAnchor(GameObject gos)
    {
        //产生、查询锚点在界面中的位置；
        if (anchors == null)
        {
            // An existing "yxanchors" is reused, and all four named children must exist under it,
            // otherwise .gameObject on a missing one throws.
            Transform temp = gos.transform.FindChild("yxanchors"); //锚点父物体
            if (temp != null)
            {
                anchors = temp.gameObject;
                allAnchors = new GameObject[4];
                // Names must stay in the same order as ANCHOR_TYPE.
                string[] anchorName =  { "centerAnchor", "leftTopAnchor", "rightBottomAnchor", "curAnchor" };
                for (int i = 0; i < allAnchors.Length; i++)
                {
                    allAnchors[i] = temp.FindChild(anchorName[i]).gameObject;
                }
            }
            else
            {
                // Without an existing container, the container and all four anchors are created
                // fresh.
                anchors = new GameObject();
                anchors.transform.localScale = Vector3.one;
                anchors.transform.parent = gos.transform;
                anchors.name = "yxanchors";
                allAnchors = new GameObject[4];
                string[] anchorName = { "centerAnchor", "leftTopAnchor", "rightBottomAnchor", "curAnchor" };
                for (int i = 0; i < allAnchors.Length; i++)
                {
                    allAnchors[i] = new GameObject();
                    allAnchors[i].name = anchorName[i];
                    allAnchors[i].transform.parent = anchors.transform;
                    
                    // Scale is set after parenting because assigning transform.parent keeps the
                    // world scale, so this makes each anchor's local scale one relative to the
                    // container.
                    allAnchors[i].transform.localScale = Vector3.one;
                }

            }
        }
     
    }


}
