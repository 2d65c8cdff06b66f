/*
 * Runs the startup loading screen. The root object survives scene loads; when the child animator
 * exits a state, loading of scene "test1" starts one second later. Until that async operation
 * exists, Update raises the bar by itself; afterwards it only lifts the bar to match
 * async.progress.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class YXLoadScene : MonoBehaviour {
	AsyncOperation async;
	
	public YXNewUIYXLoadingControl loadControl;
	
	public static YXLoadScene instance;

	public void Awake()
	{
		//初始化界面的一个加载界面
		DontDestroyOnLoad(gameObject.transform.root);
	}
	private bool startPlay;
	// Use this for initialization
	void Start () 
	{
		startPlay = false;
		YXAnimator ani = this.transform.GetComponentInChildren<YXAnimator>();
		ani.OnStateExit =YXOnStateExit;
		loadControl.value = 0;
		instance = this;

        AnZiFeiwWarControl.show(4);	
	}
	
	

	public void YXOnStateExit(YXAnimator yxa,string strname)
	{
		startPlay = true;
		Invoke ("loadScene1",1);
	}
	
	[Obfuscation(Exclude = true)]
	void loadScene1()
	{
		StartCoroutine(loadScene());
	}


	IEnumerator loadScene() 
	{
		async = Application.LoadLevelAsync("test1");
		//进入界面,可以添加预初始化
		yield return async;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if(!startPlay)return;
		
		if(async==null)
		{

			if(loadControl!=null &&loadControl.enabled)
			{
				// Below 0.6 the bar gains 0.01 per frame. Above 0.6 it gains Time.deltaTime/50,
				// about 0.02 per second, and it stops below 1.
				if(loadControl.value<0.6)
				{
					loadControl.value +=0.01f;
				}
				else if(loadControl.value>0.6 && loadControl.value<1)
				{
					loadControl.value += Time.deltaTime/50f;
				}
			}
			
			return;
		}
		if(loadControl!=null)
		{

			float progress = async.progress;
			if(progress>loadControl.value)loadControl.value = progress;

		}
		if(async.progress>=1)
		async = null;
		
	}
}
