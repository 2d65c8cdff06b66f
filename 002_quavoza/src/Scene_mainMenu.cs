/*
 * init loads the role prefabs named in mvs table 243, strips their skill controls, shows their
 * names and parents each under the roleai object at the same index. Each LateUpdate asks
 * YXPhysics2D for the object selected through the 2D scene camera. When that object is one of
 * roleai, the matching role's MainUI_roleAI gets a type and its click fires. rolelist and roleai
 * are paired by index, and init must run before hide.
 */
using UnityEngine;
using quavoza;
public class Scene_mainMenu : MonoBehaviour {
	Camera sceneCamera;
	public GameObject[] rolelist = new GameObject[5];
	public GameObject[] roleai = new GameObject[5];
	// Use this for initialization
	void Start () {
		// The path must exist in the scene, or GetComponent runs on null.
		sceneCamera = GameObject.Find("initGame/SceneCamera2D").GetComponent<Camera>();;
	}
	
	void LateUpdate () {
		GameObject tempgo=null;
		YXPhysics2D.getSelection(ref tempgo,2,sceneCamera);
		if(tempgo!=null){
			for(int i=0;i<roleai.Length;i++){
				if(tempgo==roleai[i]){
					MainUI_roleAI mra = rolelist[i].GetComponent<MainUI_roleAI>();
					if(mra==null){
						mra = rolelist[i].AddComponent<MainUI_roleAI>();
					}
					// type is one-based: roleai[0] gives type 1.
					mra.type = i+1;
					mra.OnPointerClick();
					break;
				}
			}
		}
	}

	public void hide(){
		for(int i =0;i<rolelist.Length;i++){
			GDW_Sprite gs = rolelist[i].GetComponent<GDW_Sprite>();
			gs.hide();
		}
	}

	public void init(Vector3 namesize){
		// The name table needs at least rolelist.Length entries.
		string[] rolelist_name = (string[])mvs.getYXVar(243);
		for (int i = 0; i < rolelist.Length; i++) {
			rolelist[i] = yxpublic.Resources_LoadGameObject("gaodianwar/Sprite/data/prefab/"+rolelist_name[i]+".prefab");
		}

		for(int i=0;i<rolelist.Length;i++){
			YXSkillControl1 sc1 = rolelist[i].GetComponent<YXSkillControl1>();
			if(sc1!=null){
				yxpublic.Destroy(sc1);
			}
			YXSkillControl2 sc2 = rolelist[i].GetComponent<YXSkillControl2>();
			if(sc2!=null){
				yxpublic.Destroy(sc2);
			}
			YXSkillControl3 sc3 = rolelist[i].GetComponent<YXSkillControl3>();
			if(sc3!=null){
				yxpublic.Destroy(sc3);
			}
			GDW_Sprite gs = rolelist[i].GetComponent<GDW_Sprite>();
			gs.addLifeBar=false;
			gs.showName(namesize);
			MainUI_roleAI mra = rolelist[i].GetComponent<MainUI_roleAI>();
			// Only a newly added MainUI_roleAI reparents the role and calls init, so a prefab that
			// already has one keeps its parent.
			if(mra==null){
				mra = rolelist[i].AddComponent<MainUI_roleAI>();
				rolelist[i].transform.parent = roleai[i].transform;
				mra.init(i);
			}
		}
	}
}
