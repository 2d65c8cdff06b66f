using UnityEngine;
using quavoza;

[System.Serializable]
public class createAsset :MonoBehaviour,YXObjectInterFace {

	void Awake(){
		// Registered in Awake so it is already listening before any Start sends resdownSuccessed.
		Messenger.AddListener ("resdownSuccessed",resdownSuccessed);
	}
	void resdownSuccessed(){
		yxpublic.Resources_LoadGameObject ("prefab/sprite/zhujiao.prefab", false, false);

	}
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void loadData(Vector data)

	{

	}
	public void saveData(Vector data)

	{

	}
}
