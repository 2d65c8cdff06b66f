/*
 * Builds an endless route of tiles that grows ahead of a moving current node and branches at
 * scheduled node indices. The map holds the shared images, the view rectangle, the node offsets
 * and the mapUnit direction table, which every road reads. Each frame, run() extends all roads,
 * centres the view on the selected road's current node, creates branch roads from the createRoads
 * schedule, and removes roads marked candel once they are out of view. autoMove() advances the
 * selected road on a timer and, at a fork, picks one road and marks the rest for removal.
 * Directions 0 and 1 are opposites, as are 2 and 3.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 自动生成地图
/// </summary>
namespace quavoza
{
	public class YXAutoMap
	{
		// 图片数组
		public YXMeshArrayImage[] imgs;
		// 观察点坐标
		public int viewX;
		public int viewY;
		// 观察点范围
		public int pw;
		public int ph;

		// 2d显示面片偏移量
		public float nodeOffX;
		public float nodeOffY;

		// 地图拼接块元素数据集合（地图拼接组合状态数据）
		public List<int[]> mapUnit;
		// 路集合
		private List<MapRoad> roads;
		// 玩家角色当前所在的路
		private MapRoad selectRoad;
		// 生成新路的数据集合
		private int[] createRoads;
		// 生成新路处理的当前点下标，需要和上端的生成新路的数据集合中的数据结合使用
		private int createRoadIndex;
		// 路的最大下标个数
		private int cmaxRoad;
		// 最大下标与当前角色的下标的距离临界
		private int offRoad;

		// 自动行走用的时间计数
		private long[] time = new long[1];

		public YXAutoMap()
		{
			this.pw = yxpublic.pwidth(true);
			this.ph = yxpublic.pheight(true);
			this.imgs = new YXMeshArrayImage[2];
			this.imgs[0] = new YXMeshArrayImage(yxpublic.resImages(false) + "cut1a.png", 0, 0, 0, 0);
			this.imgs[1] = new YXMeshArrayImage(yxpublic.resImages(false) + "cut4a.png", 0, 0, 0, 0);
			// For an image 64 wide and 32 high, each step moves 32 on x and 10 on y.
			this.nodeOffX = this.imgs[0].getWidth(false) * 1f / 2f;
			this.nodeOffY = this.imgs[0].getHeight(false) * 1f / 4f + 2f;
			// 初始化地图块的组合状态
			this.mapUnit = new List<int[]>();
			// Row i holds five copies of direction i, so each maproads entry d means five steps in
			// direction d.
			for (int i = 0; i < 4; i++)
			{
				int[] mapUnitData = new int[5];
				for (int j = 0; j < mapUnitData.Length; j++)
				{
					mapUnitData[j] = i;
				}
				mapUnit.Add(mapUnitData);
			}
			// 记录路的最大节点个数和偏移临界
			this.cmaxRoad = 20;
			// Each road keeps up to 20 node indices ahead of its start and trims its start once
			// curNode is within 10 of its end. createRoads holds pairs of a node index and how
			// many branches to create there.
			this.offRoad = 10;
			// 生成新路的数据集合
			// index/number/index/number/index/number
			this.createRoads = new int[]{10,1,50,1,100,1,150,1};
			// 当前生成新路的后缀，默认从第0个（第一个）index开始
			this.createRoadIndex = 0;
			// 生成所有路
			this.roads = new List<MapRoad>();
			// 创建初始路
			this.selectRoad = new MapRoad(0, this, null, this.cmaxRoad, this.offRoad, getRandMapRoads(1));
			this.roads.Add(this.selectRoad);
		}

		/// <summary>
		/// 获取随机生成路的方案数据
		/// </summary>
		/// <returns>The rand map roads.</returns>
		/// <param name="direction">Direction.</param>
		public static int[] getRandMapRoads(int direction)
		{
			int[] roads = new int[4];
			roads[0] = direction;
			// 第一个已经生成
			for (int i = 1; i < roads.Length; i++)
			{
				// Each entry is drawn from the one before it, so the plan never reverses between
				// entries.
				roads[i] = getCanAcrossDirection(roads[i - 1]);
			}
			return roads;
		}

		/// <summary>
		/// 根据起始道路的方向，随机挑选不回头的方向
		/// </summary>
		/// <returns>The can across direction.</returns>
		public static int getCanAcrossDirection(int directon)
		{
			int bAcrossDirection = negativeDirection(directon);
			List<int> canList = new List<int>();
			for (int i = 0; i < 4; i++)
			{
				if (i != bAcrossDirection)
				{
					canList.Add(i);
				}
			}
			// Keeps the same direction when the draw is below 60.
			if (MathC.getrandom(100, true) < 60)
			{
				return directon;
			}
			// Otherwise it picks among the three directions that are not the reverse, which
			// include the current one. For -1, all four are allowed.
			return canList[MathC.getrandom(canList.Count, true)];
		}

		/// <summary>
		/// 画自动地图
		/// </summary>
		/// <param name="g">G.</param>
		public void paint(YXGraphics g)
		{
			for (int i = 0; i < this.roads.Count; i++)
			{
				if (this.roads[i] != null)
				{
					this.roads[i].paint(g);
				}
			}
		}

		/// <summary>
		/// 自动地图每帧一次的处理逻辑部分
		/// </summary>
		public void run()
		{
			// 生成并拼接每段自动地图
			for (int i = 0; i < this.roads.Count; i++)
			{
				if (this.roads[i] != null)
				{
					this.roads[i].run();
				}
			}
			// Roads run first so the nodes exist before createNewRoad reads endNode and calls
			// getNode. clearRoad runs last, against the view set here.
			if (this.selectRoad != null && this.selectRoad.curNode != null)
			{
				// 将视点移动到当前角色所在的路的节点位置，再根据视点范围确定角色位置
				this.setViewToPosition((int)this.selectRoad.curNode.pos.x, (int)this.selectRoad.curNode.pos.y, 3);
				// 在某个路点，根据规定要生成几条新路
				this.createNewRoad();
			}
			// 清理指定的不在场景块
			this.clearRoad();
		}

		/// <summary>
		/// 清理指定的不再场景块，和道路数据
		/// </summary>
		public void clearRoad()
		{
			for (int i = 0; i < this.roads.Count; i++)
			{
				if (this.roads[i] != null)
				{
					if (this.roads[i].candel
						&& !this.roads[i].inView(this.viewX, this.viewY, this.pw, this.ph))// 已不在观察范围内
					{
						this.roads[i].removeAllNode();
						this.roads.RemoveAt(i);
						// Steps back so the road that shifted into slot i is not skipped.
						i--;
					}
				}
			}
		}

		/// <summary>
		/// 在指定节点处生成新路
		/// </summary>
		public void createNewRoad()
		{
			// Acts only when the scheduled index lies between the current node and the end node,
			// so the fork node exists and has not been passed. If the node has no next yet, the
			// same entry is tried again next frame.
			if (this.createRoadIndex < this.createRoads.Length
			    && this.createRoads[this.createRoadIndex] >= this.selectRoad.curNode.index
			    && this.createRoads[this.createRoadIndex] <= this.selectRoad.endNode.index
			    ) {
				MapNode node1 = this.selectRoad.getNode(this.createRoads[this.createRoadIndex]);
				// 先随机选择方向
				if (node1 != null && node1.next != null) {
					// 去除去来方向後的合法方向
					int fromDirection = negativeDirection(node1.direction);
					// 构建合法的方向
					int[] directions = new int[]{0, 1, 2, 3};

					// Removes the direction the road continues in and the reverse of the arrival
					// direction. Arriving with 0 and continuing with 0 removes 0 and 1, which
					// leaves 2 and 3.
					for (int i = 0; i < 4; i++)
					{
						if (directions[i] == node1.next.direction)
						{
							directions[i] = -1;
						}
						else if (directions[i] == fromDirection)
						{
							directions[i] = -1;
						}
					}
					// 在该路节点进行生成新路线则
					for (int j = 0, cj = 0; j < 4 && cj < this.createRoads[this.createRoadIndex + 1]; j++)
					{
						// 如果方向是合法方向，则生成
						if (directions[j] != -1)
						{
							// The branch start copies the fork's position and index. Its road is
							// set after the MapRoad exists, because the road needs the node first.
							MapNode node = new MapNode(null, node1.index, -1, node1);
							MapRoad lastRoad = new MapRoad(this.selectRoad.roadIndex + 1, this, node, this.cmaxRoad, this.offRoad, getRandMapRoads(directions[j]));
							node.road = lastRoad;
							// The branch start is stored in the fork's other slot for its
							// direction, which autoMove reads.
							node1.addOtherNode(node, directions[j]);
							this.roads.Add(lastRoad);
							cj++;
						}
					}
					// 已经成功生成一条路，清空进入下一个需要生成的指定节点
					this.createRoadIndex += 2;
					if (this.createRoadIndex >= this.createRoads.Length)
					{
						// 给曾经生成的新路增加新数据
						int addLen = 0;
						// addLen is the span from the first to the last index, 150 - 10 = 140, so
						// the schedule becomes 150, 190, 240 and 290, each with a new count from
						// the random draw.
						for (int i = 2; i < this.createRoads.Length; i+=2) 
						{
							addLen += this.createRoads[i] - this.createRoads[i - 2];
						}
						for (int i = 0; i < this.createRoads.Length; i+=2)
						{
							this.createRoads[i] += addLen;
							this.createRoads[i + 1] = 1 + MathC.getrandom(2, true);
						}
						// The first entry of the shifted schedule is the node just used, so start at the next one.
						this.createRoadIndex = 2;
					}
				}
			}
		}

		/// <summary>
		/// 默认玩家自动行走
		/// </summary>
		public void autoMove()
		{
			if (MathC.updataTime(this.time, 100, true))
			{
				// Only fork nodes have an other array, since addOtherNode creates it.
				if (this.selectRoad.curNode.other != null)
				{
					// 选择下一个路段
					List<int> havelist = new List<int>();
					for (int i = 0; i < this.selectRoad.curNode.other.Length; i++)
					{
						if (this.selectRoad.curNode.other[i] == null)
						{
							// The current node goes into the first empty slot, so staying on the
							// current road is also a choice.
							this.selectRoad.curNode.other[i] = this.selectRoad.curNode;
							break;
						}
					}
					for (int i = 0; i < this.selectRoad.curNode.other.Length; i++)
					{
						if (this.selectRoad.curNode.other[i] != null)
						{
							havelist.Add(i);
						}
					}
					int index = MathC.getrandom(havelist.Count, true);
					MapRoad temp2 = this.selectRoad.curNode.other[havelist[index]].road;
					havelist[index] = -1;
					for (int i = 0; i < havelist.Count; i++)
					{
						if (havelist[i] != -1)
						{
							// Every road that was not chosen, including the one being left, is
							// marked so clearRoad removes it once it is out of view.
							this.selectRoad.curNode.other[havelist[i]].road.candel = true;
						}
					}
					this.selectRoad = temp2;
				}
				// After switching to a branch, its curNode is the copied fork node, so this step
				// moves onto the branch's first new node.
				this.selectRoad.moveToNext();
			}
		}

		/// <summary>
		/// 设置观察点到指定位置
		/// </summary>
		public void setViewToPosition(int x, int y, int anchor)
		{
			// Anchors 0 and 20 use x and y directly; any other anchor passes through MathC with
			// the view size.
			if (anchor != 0 && anchor != 20)
			{
				this.viewX = MathC.getAnchorX(x, this.pw, anchor);
				this.viewY = MathC.getAnchorY(y, this.ph, anchor);
			} else {
				this.viewX = x;
				this.viewY = y;
			}
		}

		public static int negativeDirection(int direction1)
		{
			if (direction1 == -1)
			{
				return direction1;
			}
			// Pairs each even direction with the next odd one: 0 with 1 and 2 with 3. -1 is
			// returned unchanged.
			if (direction1 % 2 == 0) // 双位加1
			{
				return direction1 + 1;
			}
			else // 单位减1
			{
				return direction1 - 1;
			}
		}

	}
}
