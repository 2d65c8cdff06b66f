/*
 * Scrolls layered map backgrounds sideways for a set time, each layer at its own parallax speed.
 * Start collects layers and the role layer from the children and schedules YXInvoke_getRBAlign one
 * second later. That method builds a rightEnd marker and clipMapCout slice points under the
 * move-end layer. Positive moveTime scrolls left and may stop early at a slice point; negative
 * moveTime scrolls right. Each layer keeps two tiles, wrapping whichever leaves the view, and
 * moveEnd is called whenever a move stops.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class YXMoveFightMap : MonoBehaviour {
	public List<Transform> sceneMap;//天空层，平台层，装饰层（建筑物）
	public List<float> moveSpeed;//层的移动速度，视差效果
	public Transform roleMap;//游戏层
	public float moveTime = 0;//持续x秒
	public float mapTileWidth = 0;
	public float baseSpeed = 0.01f;
	public int moveEndLayer = 1;
	public Action<YXMoveFightMap> moveEnd;
	Transform rightEnd;
	Vector3 mapCutRight;
	public int loopType = 2;//0:不循环  1:循环依次出现 2:循环背景相连
	public int clipMapCout = 3;//循环类型为2时，重复使用的背景数量
	List<Transform> clipMapPoint = new List<Transform>();
	int curClipMapIndex = 0;
	/// <summary>
	/// Needs at least two slice points, which exist only after YXInvoke_getRBAlign has run with
	/// clipMapCout of two or more.
	/// </summary>
	public float getOffX(){
		return clipMapPoint[1].transform.position.x-clipMapPoint[0].transform.position.x;
	}
	void Start () {
		YXSceneAttribute attr = transform.GetComponent<YXSceneAttribute>();
		// The collider's offset x is taken as the width of one tile.
		mapTileWidth = attr.sceneBoundBoxCollider2D.offset.x;
		bool isGetMap=false;
		// Layers are gathered from the children only when none were set in the inspector; role is
		// picked up either way.
		if(sceneMap ==null || sceneMap.Count ==0){
			sceneMap = new List<Transform> ();
			isGetMap = true;
		}
		for(int i=0;i<transform.childCount;i++){
			Transform tempMap = transform.GetChild(i);
			if(tempMap.name.Equals("yxanchors")){
				Invoke("YXInvoke_getRBAlign",1);
			}
			else if(tempMap.name.Equals("role")){
				roleMap = tempMap;
			}
			else if(tempMap.name.Equals("other")){
				continue;
			}
			else if(isGetMap){
					sceneMap.Add(tempMap);
			}

		}

		if(moveSpeed==null||moveSpeed.Count==0){
			moveSpeed = new List<float>();
			for(int i=0;i<sceneMap.Count;i++){
				// Speeds grow with index: with baseSpeed 0.01, layers move 0.01, 0.03 and 0.05
				// units per frame.
				moveSpeed.Add(baseSpeed*(i*2+1));
			}
		}
	}

	public Transform getMoveEndLayerTransform(){
		// moveEndLayer is a child index, and that child's first child is returned.
		Transform t = transform.GetChild(moveEndLayer).GetChild(0);
		return t;
	}

	public Transform getMoveEndLayerTransform2(){
		Transform father = getMoveEndLayerTransform();
		Transform t = father.FindChild("tempRole");
		if(t==null){
			// Created once and later found by name, so repeated calls return the same tempRole.
			t = new GameObject{transform={parent=father},name = "tempRole"}.transform;
			t.position=Vector3.zero;
			t.localScale = Vector3.one;
		}
		return t;
	}

	[System.Reflection.Obfuscation(Exclude = true)]
	void YXInvoke_getRBAlign(){
		clipMapPoint.Clear ();
		Transform yxanchors = transform.FindChild("yxanchors");
		Vector3 LeftTop = yxanchors.FindChild("leftTopAnchor").transform.position;
		Vector3 Center = yxanchors.FindChild("centerAnchor").transform.position;
		GameObject tempGo = new GameObject ();
		tempGo.transform.parent = yxanchors;
		tempGo.transform.localScale = Vector3.one;
		tempGo.transform.position = new Vector3 (Center.x,LeftTop.y,0);
		rightEnd = tempGo.transform;
		Transform tran = getMoveEndLayerTransform();
		rightEnd.parent = tran;
		rightEnd.name = "rightEnd";
		// -将地图切片，为循环效果做准备
		float offX = (Center.x-LeftTop.x)/clipMapCout;
		int index=0;
		// The loop makes clipMapCout points, one slice apart, the last one at the centre.
		for(float i=0;index<clipMapCout;i=i+offX){
			tempGo = new GameObject ();
			tempGo.transform.parent = yxanchors;
			tempGo.transform.localScale = Vector3.one;
			tempGo.transform.position = new Vector3 (LeftTop.x+i+offX,LeftTop.y,0);
			tempGo.transform.parent = tran;
			tempGo.transform.name = "point"+index;

			clipMapPoint.Add(tempGo.transform);
			index++;
		}
		// mapCutRight is a copy of this position, so it stays fixed while the points scroll with
		// the layer.
		mapCutRight = clipMapPoint[0].position;
	}
	
	void Update () {
		if(moveTime>0){
			if(loopType==1){
				//到达右边界
				if(mapCutRight.x>=rightEnd.position.x){
					moveTime=0;
					if(moveEnd!=null){
						moveEnd(this);
					}
					curClipMapIndex++;
					return;
				}else if(curClipMapIndex+1<clipMapPoint.Count){
					if(mapCutRight.x>=clipMapPoint[curClipMapIndex+1].position.x){
						moveTime=0;
						if(moveEnd!=null){
							moveEnd(this);
						}
						curClipMapIndex++;
						return;
					}
				}
			}else if(loopType==2){
				if(mapCutRight.x>=clipMapPoint[1].position.x){
					moveTime=0;
					if(moveEnd!=null){
						moveEnd(this);
					}
					// Points at 3 and 6 scrolled to 0 and 3 are pushed back to 3 and 6, so the
					// next move also stops after one slice.
					float offX = clipMapPoint[1].position.x - clipMapPoint[0].position.x;
					Vector3 pos = clipMapPoint[1].position;
					pos.x+=offX;
					clipMapPoint[1].position = pos;
					pos = clipMapPoint[0].position;
					pos.x+=offX;
					clipMapPoint[0].position = pos;
					return;
				}
			}
			// The countdown is in seconds; reaching zero ends the move, but this frame still
			// scrolls.
			moveTime=moveTime-Time.deltaTime;
			if(moveTime<=0){
				moveTime=0;
				if(moveEnd!=null){
					moveEnd(this);
				}
			}

			Transform parent = null;
			if(loopType==2){
				// In mode 2 the slice points' parent is remembered so it can be recognised when
				// that tile is wrapped.
				parent = clipMapPoint[0].parent;
			}
			Transform leftChild=null;
			for(int i=0;i<sceneMap.Count;i++){
				Vector3 pos = sceneMap[i].position;
				pos.x = pos.x-moveSpeed[i];
				sceneMap[i].position = pos;

				leftChild = sceneMap[i].transform.GetChild(0);
				// With mapTileWidth 10 and the left tile at local x 0, this fires once the layer's
				// local x drops below -10, and the tile jumps to x 20.
				if(sceneMap[i].transform.localPosition.x<-leftChild.localPosition.x -mapTileWidth){
					bool isRun=false;
					Transform tempRole=null;
					// The points and tempRole are detached while their parent tile jumps, then
					// reattached, so their world positions stay put.
					if(parent!=null&&leftChild==parent){
						clipMapPoint[0].parent=null;
						clipMapPoint[1].parent=null;
						tempRole = parent.FindChild("tempRole");
						if(tempRole!=null){
							tempRole.transform.parent=null;
						}
						isRun=true;
					}
					Vector3 pos2 = leftChild.localPosition;
					pos2.x+=mapTileWidth*2;
					leftChild.localPosition = pos2;
					Transform rightChild = sceneMap[i].transform.GetChild(1);
					// Moving the right tile to index 0 keeps child 0 the leftmost tile for the
					// next check.
					rightChild.SetSiblingIndex(leftChild.GetSiblingIndex());
					if(isRun){
						clipMapPoint[0].parent=parent;
						clipMapPoint[1].parent=parent;
						if(tempRole!=null){
							tempRole.transform.parent=parent;
						}
					}
				}
			}
			
		}else if(moveTime<0){
			// Negative time counts up to zero and scrolls right, with no slice-point stops.
			moveTime=moveTime+Time.deltaTime;
			if(moveTime>=0){
				moveTime=0;
				if(moveEnd!=null){
					moveEnd(this);
				}
			}
			for(int i=0;i<sceneMap.Count;i++){
				Vector3 pos = sceneMap[i].position;
				pos.x = pos.x+moveSpeed[i];
				sceneMap[i].position = pos;
				Transform rightChild = sceneMap[i].transform.GetChild(1);
				// Mirror of the left wrap: the right tile jumps two widths left and becomes child
				// 0.
				if(-sceneMap[i].transform.localPosition.x<rightChild.localPosition.x -mapTileWidth){

					Vector3 pos2 = rightChild.localPosition;
					pos2.x-=mapTileWidth*2;
					rightChild.localPosition = pos2;
					Transform leftChild = sceneMap[i].transform.GetChild(0);
					leftChild.SetSiblingIndex(rightChild.GetSiblingIndex());
				}
			}
		}
	}
}
