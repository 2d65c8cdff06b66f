/*
 * Each road is a chain of map nodes linked through next, from startNode to endNode, whose indices
 * rise by one per step. run() extends the chain every frame until it spans maxShowNode indices. It
 * reads each step's direction from the owning map's mapUnit table through the maproads plan,
 * advanced by mapoff and mapUnitoff. moveToNext() walks curNode forward and drops the oldest node
 * once curNode nears the end, so run() and moveToNext() together keep a moving window of nodes.
 * paint() draws the window and removeAllNode() releases it before the map discards the road.
 */
using UnityEngine;

// 地图场景自动生成的一条路段的数据结构
namespace quavoza
{
	public class MapRoad
	{
		/// <summary>
		/// 是否记录可删除，将不再使用的路废弃
		/// </summary>
		public bool candel;
		/// <summary>
		/// 路的层级下标
		/// </summary>
		public int roadIndex;
		/// <summary>
		/// 所属的mapauto
		/// </summary>
		private YXAutoMap map;
		/// <summary>
		/// 起始节点的引用
		/// </summary>
		public MapNode startNode;
		/// <summary>
		/// 结束节点的引用
		/// </summary>
		public MapNode endNode;
		/// <summary>
		/// 当前节点的引用
		/// </summary>
		public MapNode curNode;
		/// <summary>
		/// 最大显示的节点个数
		/// </summary>
		private int maxShowNode;
		/// <summary>
		/// 记录可删除的最小偏移量
		/// </summary>
		private int offNode;
		/// <summary>
		/// 地图上下偏移
		/// </summary>
		public int mapoff;
		/// <summary>
		/// 地图拼接块块偏移
		/// </summary>
		public int mapUnitoff;
		/// <summary>
		/// 地图一页的方向列表
		/// </summary>
		public int[] maproads;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="roadIndex1">Road1.</param>
		/// <param name="map1">Map1.</param>
		/// <param name="maxShowNode1">Max show node1.</param>
		/// <param name="maproads1">Maproads1.</param>
		public MapRoad(int roadIndex1, YXAutoMap map1, MapNode node, int maxShowNode1, int offNode1, int[] maproads1)
		{
			this.candel = false;
			this.roadIndex = roadIndex1;
			this.map = map1;
			// A branch road is given a copy of its fork node, so its indices carry on from the
			// fork's index. The first road gets a fresh node at index 0 with no direction (-1).
			if (node != null)
			{
				this.startNode = node;
			}
			else
			{
				this.startNode = new MapNode(this, 0, -1, 0, 0, 0);
			}
			this.endNode = this.startNode;
			// 初始化第一个当前节点
			this.curNode = this.startNode;
			this.maxShowNode = maxShowNode1;
			this.offNode = offNode1;
			this.maproads = maproads1;
		}

		/// <summary>
		/// 根据下标获取本路范围内的节点
		/// </summary>
		/// <returns>The node.</returns>
		/// <param name="index1">Index1.</param>
		public MapNode getNode(int index1)
		{
			if (this.startNode == null || this.endNode == null)
			{
				return null;
			}
			// The bounds test works because indices rise by exactly one from startNode to endNode,
			// so any index in range is reached by walking next.
			if (index1 < this.startNode.index)
			{
				return null;
			}
			if (index1 > this.endNode.index)
			{
				return null;
			}
			// 直接返回 在范围内
			return this.getNode(index1, this.startNode);
		}

		/// <summary>
		/// 根据下标顺序查找节点
		/// </summary>
		/// <returns>The node.</returns>
		/// <param name="index1">Index1.</param>
		/// <param name="m1">M1.</param>
		private MapNode getNode(int index1, MapNode m1)
		{
			if (m1 == null)
			{
				return null;
			}
			if (m1.index == index1)
			{
				return m1;
			}
			// Walks the chain one node per call and returns null if the chain ends before the
			// index is found.
			return this.getNode(index1, m1.next);
		}

		/// <summary>
		/// 从指定节点开始依次绘制路上的节点
		/// </summary>
		/// <param name="g">YXGraphics的设备绘制接口.</param>
		/// <param name="po1">Po1 节点的引用.</param>
		public void drawMapNode(YXGraphics g, MapNode po1)
		{
			if (po1 != null)
			{
				YXMeshArrayImage img = null;
				// 当节点是当前节点时更换显示图片
				if (po1 == this.curNode)
				{
					img = this.map.imgs[1];
				}
				else 
				{
					img = this.map.imgs[0];
				}

				// 根据偏移，和图片大小判断该节点是否在观察点范围内，如果在的话则绘制
				if (MathC.rectisCollide(po1.pos.x, po1.pos.y, img.getWidth(false), img.getHeight(false),
				                        this.map.viewX, this.map.viewY, this.map.pw, this.map.ph))
				{
					// Drawn relative to the view origin, with the node's z passed as depth.
					img.drawFrame(g, 0, (int)(po1.pos.x - this.map.viewX), (int)(po1.pos.y - this.map.viewY), po1.pos.z, 0, false, false, true, Vector3.zero, true, null, 0.0f);
				}
				// Recursion continues to the next node whether or not this one was drawn, so every
				// node in the chain is checked.
				this.drawMapNode(g, po1.next);
			}
		}

		/// <summary>
		/// 自动地图绘制
		/// </summary>
		/// <param name="g">G.</param>
		public void paint(YXGraphics g)
		{
			this.drawMapNode(g, this.startNode);
		}

		/// <summary>
		/// 自动地图每侦处理逻辑部分
		/// </summary>
		public void run()
		{
			MapNode lastNode = this.endNode;

			// Needs startNode and endNode non-null. With maxShowNode 20 and a new road at index 0,
			// the loop adds nodes 1 to 20, then adds one node per frame after each trim.
			while (this.endNode.index - this.startNode.index < this.maxShowNode)
			{
				// maproads[mapoff] picks a row of mapUnit, and mapUnitoff picks the step within
				// that row.
				int poDirection = this.map.mapUnit[this.maproads[this.mapoff]][this.mapUnitoff];
				
				lastNode = MapNode.createMapNode(this, lastNode, poDirection,
				                                 this.map.nodeOffX, this.map.nodeOffY);
				// 当小循环超过指定数据时，进入大循环，当大循环超过指定数据时回到第一个大循环
				if (this.mapUnitoff < this.map.mapUnit[this.maproads[this.mapoff]].Length - 1)
				{
					this.mapUnitoff++;
				}
				else 
				{
					this.mapUnitoff = 0;
					if (this.mapoff < this.maproads.Length - 1)
					{
						this.mapoff++;
					}
					else
					{
						this.mapoff = 0;
						// The new plan begins with the last node's direction, so the path
						// continues without a turn at the seam.
						this.maproads = YXAutoMap.getRandMapRoads(lastNode.direction);
					}
				}
				
				// 最后处理最大值的node，就是上一个循环的结尾节点
				this.endNode = lastNode;
			}
		}

		/// <summary>
		/// 根据当前节点的状态，移动到下一个节点
		/// </summary>
		public void moveToNext()
		{
			if (this.curNode == null || this.endNode == null)
			{
				return ;
			}

			// 移动当前节点
			this.curNode = this.curNode.next;
			if (this.curNode == null)
			{
				return ;
			}
			// 更新起始节点
			if (this.endNode.index - this.curNode.index <= this.offNode)
			{
				// With endNode 20 and offNode 10, reaching curNode 10 moves startNode to 1. run()
				// then adds node 21, so startNode trails curNode by offNode nodes from then on.
				MapNode tNode = this.startNode;
				this.startNode = null;
				this.startNode = tNode.next;
				tNode = null;
			}
		}

		/// <summary>
		/// 判断路上是否有节点在指定范围内
		/// </summary>
		public bool inView(int x, int y, int width, int height)
		{
			for (MapNode a = this.startNode; a != null; a = a.next)
			{
				// Only node positions are tested, not their image rectangles.
				if (MathC.pointAndRectisCollide(a.pos.x, a.pos.y, x, y, width, height))
				{
					return true;
				}
			}
			return false;
		}

		public void removeAllNode()
		{
			// dispose() clears only the branch arrays; the next links stay until the whole chain
			// is dropped with startNode.
			for (MapNode a = this.startNode; a != null; a = a.next)
			{
				// 去除所有对节点的引用
				a.dispose();
			}
			this.startNode = null;
			this.endNode = null;
			this.curNode = null;
		}
	}
}
