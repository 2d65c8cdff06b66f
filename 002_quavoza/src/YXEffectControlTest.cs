/*
 * Test harness that, on enable, spawns eight copies of effect 18 through
 * YXEffectControl.createEffectFromData and shifts each 0.01 further along x, so the last one sits
 * 0.07 over. Its effectDestroy method matches the default message name that YXEffectOnDestroy
 * sends, and the GUI button logs which children of TempletEffectRoot are active.
 */
using System.Collections.Generic;
using UnityEngine;
using quavoza;

public class YXEffectControlTest : MonoBehaviour
{

    void OnEnable()
    {
        int[] effectIds = new int[] { 18, 18, 18, 18, 18, 18, 18, 18 };
        for (int i = 0; i < effectIds.Length; i++)
        {
            GameObject effect1 = YXEffectControl.createEffectFromData(null, effectIds[i], true, false);
            Vector3 pos1 = effect1.transform.position;
            pos1.x += i * 0.01f;
            effect1.transform.position = pos1;
        }
    }


    public void effectDestroy(GameObject effectObject)
    {
        Log.p(this.gameObject.name + "," + effectObject.name + "死掉了");
    }
    void OnGUI()
    {
        if (GUI.Button(new Rect(50, 50, 100, 100), "aaaaaa"))
        {
            GameObject parentObject = GameObject.Find("TempletEffectRoot");
            for (int i = 0; i < parentObject.transform.GetChildCount(); i++) 
            {
                GameObject childGameObject = parentObject.transform.GetChild(i).gameObject;

                Log.p(childGameObject.activeInHierarchy);
            }


        }

    }

    void Start()
    {
    }
    void playEffect(GameObject effect1,List<Vector3> byEffectPos)
    {

    }
    // Update is called once per frame
    void Update()
    {



    }


}
