/*
 * Base hook class for SceneDataUI: every method does nothing and returns false, so a subclass
 * overrides only the steps it handles; canShowScenMap also sets useTrans false.
 */
using UnityEngine;
using System;
using quavoza;
using yxmiddletool;


public class SceneDataUIInterFace
{
	public virtual void init(){

	}
	public virtual void dispose(){

	}

	public virtual bool changeOver()
	{
		return false ;
	}
	public virtual bool changOvering()
	{
		return false ;
	}

	public virtual bool canShowScenMap(ref bool useTrans)
	{
		useTrans = false ;
		return false;
	}


	public virtual bool setUiTo(int selectIndex ,int clearCurUI ,bool setpChangeIng=false ,System.Delegate sendNews1 =null)
	{
		return false ;
	}

}
