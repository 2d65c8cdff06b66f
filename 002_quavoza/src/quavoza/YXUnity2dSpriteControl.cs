/*
 * Plays sprite actions in one of two modes. With an Animator, actions are states named by their
 * index and are switched with CrossFade and the actionType integer. Without one, frame timing
 * comes from YXSpriteData parsed from textAsset, and each frame shows one child transform while
 * hiding the previous one. setActionTo is the way to request a change; its type decides whether
 * the change waits for the current action to finish. In Animator mode an optional playProgress
 * callback gets the progress and the actions every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace quavoza
{
	/**
	 * 原件排布结构
	 * cell 
	 * 		|-CellSprite
	 * 			|-CellSprite
	 * 				|-origin1 | origin2
	 * 				|-body 身体
	 * 
	 */
	[ExecuteInEditMode]
	public class YXUnity2dSpriteControl : MonoBehaviour {

		/// <summary>
		/// Gets the progress (rounded to 1 past 0.9), the action before and after this frame's
		/// switch, the caller's playProgressObj and this component.
		/// </summary>
		public delegate void PlayProgress(float progress,int oldAction ,int curAction,object obj,YXUnity2dSpriteControl y2c); 
		public TextAsset textAsset;
		private List<Transform> allFrame = null;
		private Transform curTramsform = null;
		public YXSpriteData yxd = null; 
		private int actionIndex = 0;
		public int toActionIndex;
		private int actionFrameIndex = 0;
		public int maxAction = 10;
		/// <summary>
		/// -1 means nothing is pending. Any other value is applied on the next Animator-mode Update
		/// and then reset to -1.
		/// </summary>
		public int actionImmediate = -1;
		private bool isplayactionend = false;
		private bool canChangeFrame = false;
		public bool cycle = true;


		/// <summary>
		/// Passed by ref to MathC.updataTime and reset on each frame change. A value of 0 together
		/// with frame 0 marks an action that has just started.
		/// </summary>
		public long actionFrameDelay = 0;

        private bool isAnimator = false;
        public Animator animator;

        public object playProgressObj;
        public PlayProgress playProgress;
        
		void Awake() {
            actionFrameIndex = 0;
			toActionIndex = actionIndex;
            animator = GetComponent<Animator>();
            if (animator == null)
            {
                isAnimator = false;
                if (textAsset != null)
                {
                    yxd = new YXSpriteData(textAsset.bytes);
                    if (yxd != null && yxd.frames == null)
                        Debuger.Log("加载资源错误，请将脚本以.bytes扩展名命名");
                }
                // Every child becomes a frame and starts hidden; paint later shows the child the
                // current frame points to.
                if (allFrame == null)
                {
                    allFrame = new List<Transform>();
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        Transform t = transform.GetChild(i);
                        allFrame.Add(t);
                        t.gameObject.SetActive(false);
                    }
                }
                curTramsform = null;
            }
            else {
                isAnimator = true;
            }
        }

		void Start ()
		{
			toActionIndex = actionIndex;
			setActionTo(actionIndex,2);
		}

		void setToActionImmediate()
		{
            // Clamped to 0..maxAction. For example, a request for 12 with maxAction 10 plays state
            // "10" and sets actionType to 10.
            toActionIndex = Mathf.Clamp(toActionIndex, 0, maxAction);
            animator.SetInteger("actionType", toActionIndex);
			animator.CrossFade(toActionIndex.ToString (), 0);
			actionIndex = toActionIndex;
			// A non-cycling action queues action 0, so Update returns to it once this action
			// reaches the end.
			if(!cycle)
				toActionIndex = 0;
		}

		void Update () {
            if (isAnimator)
            {
                float playProgress1 = getPlayTimes(false);
                int oldAction = actionIndex;
                // getPlayTimes(false) turns anything past 0.9 into 1, so a queued action takes
                // over at 90% of the current state.
                if (playProgress1 == 1)
                {
                    isplayactionend = true;
                    if (toActionIndex != actionIndex)
                		setToActionImmediate();
                    
                }
                else
                {
                    isplayactionend = false;
                }
                if (playProgress != null)
                        playProgress(playProgress1, oldAction, actionIndex ,playProgressObj,this);
				// Handled after the callback, so the callback still reports the action from before
				// this forced switch.
				if (actionImmediate != -1) {
					toActionIndex = actionImmediate;
					setToActionImmediate();
					actionImmediate = -1;
				}
            }
            else
            {
                if (yxd == null)
                    return;
                if (toActionIndex != actionIndex)
                {
                    // The request is clamped to a valid action. toActionIndex is then reset to the
                    // action actually playing, so a request that setActionTo ignores is dropped.
                    toActionIndex = Mathf.Clamp(toActionIndex, 0, yxd.actionTotal - 1);
                    setActionTo(toActionIndex, 2);
                    toActionIndex = actionIndex;
                }
                run();
                paint();
            }

		}

		public void paint()
		{
			if (yxd == null)
				return;
			int fi = getActionFrameToFrameIndex();
			// fi may be -1 when the frame's attributes are short; such frames are skipped here.
			if (fi < 0 || fi >= allFrame.Count)
				return;
			Transform t = allFrame[fi];
			if (curTramsform != t &&  curTramsform != null)
				curTramsform.gameObject.SetActive(false);
			curTramsform = t;
			if (t != null)
				t.gameObject.SetActive(true);
		}


		public void run ()
		{
			if (yxd == null)
				return;
			// Element 0 of a frame's attributes is its delay; a negative delay counts as 0, which
			// means the frame advances as soon as updataTime allows.
			int delayTime = yxd.allActionFrameAttributes [actionIndex] [actionFrameIndex] [0];
			if (delayTime < 0) {
				delayTime = 0;
			}
			bool isChangeFrame = MathC.updataTime (ref actionFrameDelay,delayTime);
			if (isChangeFrame) {
				canChangeFrame = true;
				actionFrameDelay = 0;
				// On the last frame a cycling action wraps to frame 0. A non-cycling action stays
				// on its last frame with isplayactionend set.
				if (actionFrameIndex < yxd.actionFrameTotals [actionIndex] - 1) {
					isplayactionend = false;
					actionFrameIndex++;
				}  else {
					if (cycle)
						actionFrameIndex = 0;
					isplayactionend = true;
				}
			} else {
				canChangeFrame = false;
			}
		}



		/**
		 *	获取当前动作帧在部件图集里面的帧
		 * @return
		 * 返回-1就是没有找到帧序列
		 */
		public int getActionFrameToFrameIndex(int selectAction = -1 , int selectFame = -1)
		{
			if (yxd == null)
				return -1;
			if (yxd.allActionFrameAttributes != null) {
				if (selectAction == -1)
					selectAction = actionIndex;
				if (selectFame == -1)
					selectFame =actionFrameIndex;
				// Element 10 of the attribute array holds the child index. Arrays with 10 or fewer
				// entries give -1; for example, length 12 with element 10 equal to 3 returns 3.
				int length = yxd.allActionFrameAttributes [selectAction] [selectFame].Length;
				if(length > 10)
				{
					length = yxd.allActionFrameAttributes[selectAction][selectFame][10];
				}else{
					length = -1;
				}
				return length;
			} else {
				return -1;
			}
		}

		/**
		 * 获取动作索引
		 * 没有状态
		 * 过渡状态
		 * 结束状态
		 */
		public int getAction()
		{
			// Returns the requested action, which in Animator mode can differ from the state
			// currently playing.
			return toActionIndex;
		}

		public int getActionFrame()
		{
			return actionFrameIndex;
		}

		/**
		 * 设置动作
		 * @param actionIndex 要设置的动作索引
		 * @param type 默认=0
		 * 0 = 当actionIndex != actionIndex1的时候动作直接跳转到actionIndex1,否则要等动作结束
		 * 1 = 要等这个动作结束
		 * 2 = 强制设置动作
		 */
		public void setActionTo(int actionIndex1 , int type = 0)
		{
            if (isAnimator) {
                if (animator != null)
                {
					// In Animator mode the request is only recorded. Type 0 with the same action
					// falls through to the type 1 check, which applies it only once the current
					// state is past 90%.
					toActionIndex = actionIndex1;
                    if (type == 0)
                    {
						if(actionIndex != actionIndex1)
							actionImmediate = actionIndex1;
						else
							type = 1;
                    }
                    else if (type == 2)
                    {
						actionImmediate = actionIndex1;
                    }
					if(type == 1)
					{
				
						float ss = getPlayTimes(false);
						if(ss == 1)
							actionImmediate =  actionIndex1;
					}
                }
                return;
            }
			if (allFrame == null || allFrame.Count < 1)
				return;
			// The child is taken from the action currently playing, not the new one. If that frame
			// index is invalid, the whole request is ignored.
			int fi = getActionFrameToFrameIndex();
			if (fi < 0 || fi >= allFrame.Count)
				return;
			Transform t = allFrame[fi];
			if (curTramsform != t && curTramsform != null)
				curTramsform.gameObject.SetActive(false);
			curTramsform = t;
			switch (type) {
			case 0:
				if(actionIndex != actionIndex1)
				{
					actionIndex = actionIndex1;
					actionFrameIndex = 0;
					actionFrameDelay = 0;
					isplayactionend = false;
					toActionIndex = actionIndex;
				}
				else if(actionFrameIndex == 0&& actionFrameDelay == 0)
				{
						actionIndex = actionIndex1;
						isplayactionend = false;
						toActionIndex = actionIndex;
				}
				break;
			case 1:
				if(actionFrameIndex == 0&& actionFrameDelay == 0)
				{
					actionIndex = actionIndex1;
					isplayactionend = false;
					toActionIndex = actionIndex;
				}
				break;
			case 2:
				actionIndex = actionIndex1;
				actionFrameIndex = 0;
				actionFrameDelay = 0;
				isplayactionend = false;
				toActionIndex = actionIndex;
				break;
			}
		}

		#region 时间动画的处理

		public float getPlayTimes(bool trueTime)
		{
			// normalizedTime on layer 0 passes 1 on looping states, with the whole part counting
			// loops. Unless trueTime is set, any value above 0.9 is returned as exactly 1.
			AnimatorStateInfo asi = YXBaseAnimatorControl.getStateInfo(animator,0,false);
			float progress = asi.normalizedTime;
			if(trueTime)
			{
				return progress;
			}

			if (progress > 0.9f) {
				progress = 1;
			}
			return progress;
		}
		#endregion
	}



	/**
	 * 物体
	 */
	public class YXUnity2dSpriteCreate
	{
	}
}
