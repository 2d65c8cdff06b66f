/*
 * A trigger that loads an effect prefab from effectPath plus effectName plus ".prefab", parents it
 * to itself and shows or hides it according to effectActive. The effect is shown or hidden at
 * Start, or after activeTime through a YXTrigger_Timer. setEffect must fill these fields before
 * Start runs. Afterwards callers can centre the effect on the object, change its sort order or
 * action, and zero or restore Rigidbody2D gravity.
 */
using UnityEngine;
using quavoza;

/**
 * 特效显示在触发器的中央
 */
public class YXTrigger_EffectControl : YXTrigger {

	public string effectName;
	public string effectPath;
	public GameObject effectObject;
	public bool effectActive;
	public Vector3 userPos;//用户位置
	private float oldgravityScale = 0;

	public enum PlayState
	{
		state_0,//正常播放
		state_1,//播放一次
		state_2,//停在最后一帧
		state_3,//自身销毁
		state_4,//脱离父对象
	}

	public Rigidbody2D r2d;

	public PlayState playState;

	public void removeGravity()
	{
		r2d = GetComponent<Rigidbody2D>();
		if(r2d != null)
		{
			// The current gravity scale is saved before zeroing. A second call before
			// restoreGravity saves 0, so restore would then leave gravity off.
			oldgravityScale = r2d.gravityScale;
			r2d.gravityScale = 0;
		}
	}

	public void restoreGravity()
	{
		if(r2d != null)
		{
			r2d.gravityScale = oldgravityScale;
		}
	}

	public void setEffect(string path,string name,bool active,float activeTime1)
	{
		this.effectPath = path;
		this.effectName = name;
		this.effectActive = active;
		this.activeTime = activeTime1;
	}


	public void setFrameActionToObjectCenter()
	{
		effectObject.transform.position = getCenter ();
	}

	public void setFrameActionOrderLayer(int orderLayer)
	{
		YXUnity2dSizeControl y2d =  effectObject.GetComponent<YXUnity2dSizeControl> ();
		if (y2d != null) {
			y2d.orderLayer = orderLayer;
		}
	}

	public void setFrameActionAction(int action)
	{
		YXUnity2dSpriteControl y2d =  effectObject.GetComponent<YXUnity2dSpriteControl> ();
		if (y2d != null) {
			y2d.setActionTo(action,2);
		}
	}

	/**
	 * 获取物体的中心点
	 * ***/
	public Vector3 getCenter()
	{
		// Prefers the Collider2D bounds centre, then the SpriteRenderer bounds centre, and falls
		// back to the transform position.
		Vector3 vv = transform.position;
		Collider2D cc = gameObject.GetComponent<Collider2D> ();
		if (cc != null) {
			vv = cc.bounds.center;
		} else {
			SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
			if(sr != null)
			{
				vv = sr.bounds.center;
			}
		}
		return vv;
	}
	public float activeTime = 0;
	public YXTrigger_Timer setEnableTimer;
	public void setActiveTime(float time1)
	{
		activeTime = time1;
	}

	public void Start()
	{
		effectObject = yxpublic.Resources_LoadGameObject (effectPath + effectName + ".prefab",false,false);
		effectObject.transform.parent = transform;

		// An activeTime of 0 applies effectActive immediately. Any other value keeps the effect
		// hidden until the timer calls setEnabled.
		if (activeTime == 0) {
			setEnabled(null);
		} else {
			effectObject.SetActive (false);
			setEnableTimer = YXTrigger_Timer.createTimer(gameObject,activeTime,false,setEnabled);
		}
	}

	private void Update () {
	
	}

	/// <summary>
	/// Virtual, so subclasses can change what happens when the effect is enabled by the timer or at
	/// Start.
	/// </summary>
	public virtual void setEnabled(YXTrigger_Timer ytt)
	{
		effectObject.SetActive (effectActive);
	}

}
