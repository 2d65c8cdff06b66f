/*
 * Reads the achievement type table (mvs id 213) and index table (211) on Start. It walks the type
 * rows, flagging the first row of each run that shares a first-column value.
 */
using UnityEngine;
using quavoza;
using UnityEngine.UI;
public class AchievementListControl : MonoBehaviour {
	GameObject item;
	GameObject parent;
	// Use this for initialization
	void Start () {
		init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void init(){
		int[][] achieveType = (int[][])quavoza.mvs.getYXVar(213);
		int[] achieveIndex = (int[])quavoza.mvs.getYXVar(211);
		// achieveType needs at least one row, or this index throws.
		int lastType = achieveType [0] [0];
		bool isCloned = false;
		for (int i = 0; i < achieveType.Length; i++) {
			if(achieveType[i][0]==lastType){
				if(isCloned) continue;
				isCloned = true;
			}else{
				lastType = achieveType[i][0];
				isCloned = false;
			}
		}

	}

	void initInfo(int id){
	}
}
