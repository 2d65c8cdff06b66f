/*
 * Moves this object to endPos with a motion component it attaches at run time, then on completion
 * can spawn an end effect and destroy itself or its parent. Callers set type, endPos and the
 * effect fields, then call move. Type 0 adds a straight 0.3-second tween, and type 1 adds a
 * 0.8-second arc. Only type 1 wires its completion to allComplete, and it also forces parent
 * destruction.
 */
using UnityEngine;
using quavoza;


public class YXMoveOrbit : MonoBehaviour
{
    //0从小往返动画1，YXParabolaOrbit
    public int type =0;
    public Vector3 endPos;
    public GameObject endEffect;
    public string endEffectLayerName;
    public bool destroyOnAllOver;
    public bool destroyParent;
		void Start()
		{

		}

		void Update()
		{

		}

		public void move()
		{
				switch (type)
				{
						case 0:
								// Each call to move attaches a new component, so calling it twice
								// runs two motions at once.
								YXITweenLerp itweenLerp = gameObject.AddComponent<YXITweenLerp>();
								itweenLerp.targetObject = gameObject;
								itweenLerp.callBackGameObject = gameObject;
								itweenLerp.position = endPos;
								itweenLerp.allTime = 0.3f;
								itweenLerp.moveType = YXITweenLerp.MoveType.MoveTo;
								itweenLerp.easeMoveType = iTween.EaseType.linear;
								// start is set last so every setting is in place before the
								// component is told to run.
								itweenLerp.start = true;
								break;
						case 1:
								YXParabolaOrbit parabolaOrbit = gameObject.AddComponent<YXParabolaOrbit>();
								parabolaOrbit.worldTargetPosition = endPos;
								parabolaOrbit.delayTime = 0;
								parabolaOrbit.MaxTime = 0.8f;
								parabolaOrbit.MaxHeight = 3;
								parabolaOrbit.loop = false;
								parabolaOrbit.setDirection = true;
								// These overwrite any inspector values, so a type 1 move always
								// ends by destroying the parent, which must therefore exist.
								destroyParent = true;
								destroyOnAllOver= true;
								parabolaOrbit.start = true;
								parabolaOrbit.Complete = allComplete;
								break;
				}
		}
		/// <summary>
		/// The effect is placed at this object's position when the motion ends, on the layer whose
		/// name is in endEffectLayerName, before anything is destroyed.
		/// </summary>
		public void allComplete(string method)
		{
				if (endEffect != null)
				{
						GameObject endEft = (GameObject)Instantiate(endEffect);
						MathC.setLayer(endEft, MathC.getNameToLayer(endEffectLayerName), true);
						endEft.transform.position = this.transform.position;
				}
				if (destroyOnAllOver)
				{
						// destroyParent needs transform.parent to be set, or the parent lookup
						// fails.
						if (destroyParent)
						{
								yxpublic.Destroy(gameObject.transform.parent.gameObject);
						}
						else
						{
								yxpublic.Destroy(gameObject);
						}
				}
		}
}
