using UnityEngine;
using UnityEngine.UI;
public class NUITools {
 	/// <summary>
 	/// txt is passed by value, so the component found here never reaches the caller.
 	/// </summary>
 	public static void CheckChildText(Text txt,string path,Transform parent){
		if(txt==null){
			txt = parent.FindChild(path).GetComponent<Text>();
		}
	}
}
