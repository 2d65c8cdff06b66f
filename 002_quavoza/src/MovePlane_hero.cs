/*
 * Controls the player's plane: it reads the shared pointer state from YXCanvas each frame, moves
 * the plane by the drag delta within the screen in GUI coordinates, and fires bullets from a shoot
 * point. OnGUI paints the attached BrewGameSprite. Collisions with anything whose grandparent is
 * tagged "Enemy" trigger explosions. addMovePlane is the entry point: it reuses or adds the
 * component on the sprite's object, assigns bs and runs init, and Unity calls Start afterwards,
 * replacing shootPos with the "fashe" child.
 */
using UnityEngine;
using UnityEngine.UI;
using quavoza;
using dataconversion;
using proto;

public class MovePlane_hero: MonoBehaviour {
	
	Vector3 startPos = Vector3.zero;
	Vector3 endPos = Vector3.zero;
	//子弹飞行范围：
	Vector3 minPos = Vector3.zero;
	Vector3 maxPos = Vector3.zero;
	//每帧移动的速度：
	public float moveSpeed = 20f;
	
	/// <summary>
	/// Static, so it is shared by every instance; dragging is ignored until the first pointer
	/// release sets it.
	/// </summary>
	public static bool firstMove = false;

	public BrewGameSprite bs; //游戏精灵
	
	public bool showActionBox=false;

	private float createBulletTime;
	public GameObject shootPos;
	public Vector2 shootDirection;
	/// <summary>
	/// Seconds of invulnerability left; Update counts it down and OnTriggerEnter2D only destroys
	/// the plane once it reaches zero.
	/// </summary>
	public float notDeadTime=0;
	public bool fire = true;

	void Start () {
		shootPos=transform.FindChild("fashe").gameObject;
		shootPos.name="shootPos";
	}
	//计算子弹飞行的范围和设置射击位置
	void init ()
	{

		//游戏精灵还不存在，退出:
		if(bs != null){

			float[] retpos=new float[4];
			bs.getActionCollides(retpos,0,0,true);
			float halfWidth=retpos[2]/2,halfHeight=retpos[3];
			minPos = YXMeshArray.GUIToWorldPoint(YXCanvas.canvas.camera2d,new Vector3(halfWidth,halfHeight,0),true);
			maxPos = YXMeshArray.GUIToWorldPoint(YXCanvas.canvas.camera2d,new Vector3(yxpublic.pwidth(false)-halfWidth,yxpublic.pheight(false),0),true);

			//飞机的位置:
			Vector3 planePos =YXMeshArray.WorldToGUIPoint(YXCanvas.canvas.camera2d,transform.position,true);
			
			//实例化显示子弹射击开始的坐标点，坐标为飞机的位置减去飞机的高度
			shootPos =new GameObject();
			shootPos.name="shootPos";
			Vector3 shootTran = new Vector3(planePos[0],planePos[1]-halfHeight,0);
			shootPos.transform.position=YXMeshArray.GUIToWorldPoint(YXCanvas.canvas.camera2d,shootTran,true);

			//子弹的坐标父类是飞机
			shootPos.transform.parent=transform;

		}
	}
	Vector3 getShootDirection(){
		//飞机的位置:
		Vector3 planePos =YXMeshArray.WorldToGUIPoint(YXCanvas.canvas.camera2d,transform.position,true);
		Vector3 shootPosTemp =YXMeshArray.WorldToGUIPoint(YXCanvas.canvas.camera2d,shootPos.transform.position,true);
		shootDirection = (shootPosTemp-planePos).normalized;
		return shootDirection;
	}
	//创建子弹
	void createBullets(){
		if(!fire)return;
		// Limits firing to one bullet per 0.03 s, so at 60 fps (about 0.0167 s a frame) a bullet
		// spawns about every second frame.
		if (Time.time-createBulletTime >0.03f) {
			createBulletTime = Time.time;
			GameObject bullet = (GameObject)Instantiate((UnityEngine.Object)yxpublic.Resources_Load("prefab/sprite/bullet",yxpublic.hzprefab,false));
			
			bullet.transform.position = shootPos.transform.position;
			
			bullet.transform.rotation = transform.rotation; //这个transform只是为了箭的角度
			// The direction runs in world space from the plane's centre to the shoot point, so the
			// bullet flies wherever the shoot point sits relative to the plane.
			shootDirection = (shootPos.transform.position - transform.position).normalized;
			 bullet.GetComponent<Rigidbody2D>().AddForce(shootDirection*200f);
			//放到指定场景的层上:
			bullet.transform.parent=GameObject.Find("Scene_active").transform;

		}
	}
	void Update () {

		// 根据触控状态来做相应处理(拖动时进行飞机坐标修改，放手时修改拖动状态):
		switch(YXCanvas.canvas.pointerState){
		case YXCanvas.POINTER_STATE_FIRST_DOWN :
			//点下：
			endPos = startPos = YXMeshArray.GUIToWorldPoint(YXCanvas.canvas.camera2d,new Vector3(YXCanvas.canvas.px,YXCanvas.canvas.py,0),true);
			break;
		case YXCanvas.POINTER_STATE_MOVEING :
		case YXCanvas.POINTER_STATE_STOP :
			//拖动
			if(!firstMove)
				return;

			//计算飞机新的坐标:
			endPos = YXMeshArray.GUIToWorldPoint(YXCanvas.canvas.camera2d,new Vector3(
				YXCanvas.canvas.dragX,
				YXCanvas.canvas.dragY,
				0
				) ,true);
			// With moveSpeed 20 at 60 fps, t is about 0.33, so startPos covers a third of the
			// remaining gap to the finger each frame. Vector3.Lerp clamps t to 1, so at frame
			// times of 0.05 s or more it covers the whole gap.
			Vector3 lerpPos = Vector3.Lerp(startPos,endPos,moveSpeed*Time.deltaTime);
			// Only this frame's movement is added to the plane, so it follows the drag relative to
			// where it started and does not jump to the finger.
			Vector3 detalePos = lerpPos - startPos;
			startPos = lerpPos;
			Vector3 planePos = transform.position;
			
			planePos+=detalePos;
			
			Vector3 tplanePos = YXMeshArray.WorldToGUIPoint(YXCanvas.canvas.camera2d,planePos,true);
			
			//边界点处理:
			if(tplanePos.x<0)tplanePos.x=0;
			else if(tplanePos.x>yxpublic.pwidth(true))tplanePos.x=yxpublic.pwidth(true);
			// Clamping happens in GUI space, then the result is converted back to world space.
			if(tplanePos.y<0)tplanePos.y=0;
			else if(tplanePos.y>yxpublic.pheight(true))tplanePos.y=yxpublic.pheight(true);


			planePos = YXMeshArray.GUIToWorldPoint(YXCanvas.canvas.camera2d, tplanePos,true);

			transform.position = planePos;
			
			if(bs!=null){
				Vector3 godosPos = YXMeshArray.WorldToGUIPoint(YXCanvas.canvas.camera2d,planePos,true);

				// Keeps the sprite's GUI position in step with the moved transform.
				bs.setpos(godosPos,0,0);
			}
			
			break;
			
		case YXCanvas.POINTER_STATE_FIRST_UP :
		
			firstMove=true;

			float px=YXCanvas.canvas.px;
			float py=YXCanvas.canvas.py;
			// Resets both anchors to the release point, so the next drag starts without a jump.
			endPos = startPos = YXMeshArray.GUIToWorldPoint(YXCanvas.canvas.camera2d,new Vector3(
				px,
				py,
				0
			),true);
			break;
		case YXCanvas.POINTER_STATE_NULL:

			break;
		}
					createBullets();
		if(notDeadTime>0) notDeadTime -= Time.deltaTime;
	}
	void OnGUI(){
		if(YXCanvas.isRun(0))

			run(YXGraphics.g);
	}

	//绘制
	void run(YXGraphics g){
		if(bs!=null){
			bs.paint(g, Vector3.zero);
			bs.run(true);
			
			if(showActionBox){
				float[] retpos=new float[4];
				// When showActionBox is set, this draws the sprite's collision box as a red
				// rectangle for debugging.
				bs.getActionCollides(retpos,-1,-1,true);
				g.setColor(0xff0000,255);
				g.drawRect(retpos[0],retpos[1],retpos[2],retpos[3],0,true,true,false,0);
			}
		}
	}

	public static void addMovePlane(BrewGameSprite testbs){
		MovePlane_hero mp = testbs.unity2dFrameGameObject.GetComponent<MovePlane_hero>();
		if(mp==null)
			mp=testbs.unity2dFrameGameObject.AddComponent<MovePlane_hero>();
		mp.bs = testbs;
		mp.init ();
	}

	public void explosion(GameObject go1){
		PlaneExplosion_h pemi = go1.GetComponent<PlaneExplosion_h>();
		if(pemi==null)
			pemi=go1.AddComponent<PlaneExplosion_h>();
		if(pemi != null){
			pemi.explosion();
		}
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		Transform goup=other.gameObject.transform;//子弹模型
		Transform gomodel=goup.parent;//精灵层、敌机层、爆炸模型层、
		if(gomodel!=null){
			Transform gomodel2=gomodel.parent;//精灵、爆炸层
			if(gomodel2 !=null){
				// The enemy always explodes, and the hero explodes only when notDeadTime has run
				// out.
				if(gomodel2.tag=="Enemy"){
					//敌机打我   游戏结束
					explosion(gomodel2.gameObject);
					if(notDeadTime<=0) explosion(gameObject);

				}
					
			}
			

		}
	}

}
