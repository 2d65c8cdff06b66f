/*
 * Builds a singly linked chain of effects attached to characters. The constructor spawns an effect
 * prefab at a named child of the sprite's scene object and records its 2D screen position, taking
 * z from the sprite. run moves each effect back to world space from that position and recurses
 * along otherNode, adding 0.01 to the z offset at each step. addNode appends at the tail, and
 * romoveNode skips leading nodes that have no effect.
 */
using UnityEngine;

namespace quavoza
{
	/// <summary>
	/// 这个类用于顶人头上的粒子光环,任务卡片管理,计数器,荣誉提示管理....
	/// </summary>
	public class YXParticleNode {
		Scene scen;
		public YXParticleNode otherNode;//最新放到渲染队列的
		public GameObject effect;
		//全局的在角色的位置
		public Vector3 pos2d;
		
		public YXParticleNode(Scene scen1,BrewGameSprite bs,string rootName,string effectName,float addz)
		{
			scen=scen1;
			float v1=scen.nmap.viewX,v2=scen.nmap.viewY;
			
			// The map view offsets are read and then zeroed, so pos2d here and the positions in
			// run are not shifted by the view.
			v1=v2=0;
			
			//先找到头上的图片名字
			GameObject go = GameObject.Find("/"+bs.sp3d.sp.name+"/"+rootName);
			// If the named child is missing, no effect is created and the node keeps effect null,
			// so romoveNode skips it.
			if(go!=null)
			{
				effect=(GameObject)GameObject.Instantiate((UnityEngine.Object)yxpublic.Resources_Load("prefab/Effect/"+effectName,yxpublic.hzprefab));
				Vector3 ps= go.transform.position;
				effect.transform.position=ps;

				//先转变成2d屏幕坐标然后运动的时候每个都变
				pos2d=YXMeshArray.getScreenPos(YXGraphics.g.camera2d,effect.transform.position,0f,0f,0);
				pos2d.x +=v1;pos2d.y+=v2;pos2d.z=bs.getZ();
				//把特效的位置放到人物身上
				
			}
		}
		
		public void run(float index)
		{
			float v1=scen.nmap.viewX,v2=scen.nmap.viewY;
			
			v1=v2=0;
			if(effect !=null )
			{
				Vector3 ps = YXMeshArray.getWorldPos(YXGraphics.g.camera2d,pos2d.x-v1,pos2d.y-v2,0f,0f,0,true);
				ps.z =pos2d.z;
				ps.z+=index;
				effect.transform.position=ps;
			}
			
			if(otherNode!=null)
			{
				otherNode.run(index+0.01f);
			}
		}
		
		public static YXParticleNode romoveNode(YXParticleNode nodes)
		{
			if(nodes!=null &&nodes.effect==null)
			{
				YXParticleNode yx = nodes.otherNode;
				return romoveNode(yx);
			}
			
			return nodes;
		}
		
		public YXParticleNode addNode(YXParticleNode other)
		{
			if(otherNode ==null )
			{
				otherNode =other;
				return otherNode;
			}
			return otherNode.addNode(other);
		}
	}
	
	
	
}
