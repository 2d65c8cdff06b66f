/*
 * Fills a Text reference from the child at path, but only while it is still null.
 */
using UnityEngine;
using UnityEngine.UI;
public class NUITools {
 	public static void CheckChildText(ref Text txt,string path,Transform parent){
		if(txt==null){
			txt = parent.FindChild(path).GetComponent<Text>();
		}
	}
}
