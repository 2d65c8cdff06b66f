using UnityEngine;

namespace quavoza
{
	public class MapNode
	{
		/// <summary>
		/// 从属路
		/// </summary>
		public MapRoad road;
		/// <summary>
		/// 节点下标
		/// </summary>
		public int index;
		// 下一个节点
		public MapNode next;
		// 分叉道路
		public MapNode[] other;
		/// <summary>
		/// x，y，z坐标点
		/// </summary>
		public Vector3 pos = new Vector3(0, 0, 0);
		// 朝向(0-3，-1为未指定)
		public int direction = -1;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="road1">Road1.</param>
		/// <param name="index1">Index1.</param>
		/// <param name="direction1">Direction1.</param>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="z">The z coordinate.</param>
		public MapNode(MapRoad road1, int index1, int direction1, float x, float y, float z)
		{
			this.road = road1;
			this.index = index1;
			this.direction = direction1;
			this.pos.x = x;
			this.pos.y = y;
			this.pos.z = z;
		}

		public MapNode(MapRoad road1, int index1, int direction1, MapNode node1)
		{
			this.road = road1;
			this.index = index1;
			this.direction = direction1;
			// Vector3 is a struct, so the branch start gets its own copy of the fork's position.
			this.pos = node1.pos;
		}

		public void dispose()
		{
			this.other = null;
		}

		public void addOtherNode(MapNode other1, int direction1)
		{
			if (direction1 == -1)
			{
				return ;
			}
			if (this.other == null)
			{
				this.other = new MapNode[4];
			}
			// A slot is indexed by direction, so adding a second node in the same direction
			// replaces the first one.
			this.other[direction1] = other1;
		}

		/// <summary>
		/// 根据上一个节点和方向，计算并创建下一个节点
		/// </summary>
		/// <returns>The map node.</returns>
		/// <param name="road1">Road1.</param>
		/// <param name="p1">P1.</param>
		/// <param name="direction">Direction.</param>
		public static MapNode createMapNode(MapRoad road1, MapNode p1, int direction, float nodeOffX, float nodeOffY)
		{
			if (p1 == null)
			{
				return null;
			}
			float posX = p1.pos.x;
			float posY = p1.pos.y;
			float posZ = p1.pos.z;
			switch (direction) 
			{
			// Directions 0 and 1 move along one isometric diagonal, and 2 and 3 along the other.
			case 0:
				posX -= nodeOffX;
				posY -= nodeOffY;
				// The tiny z step keeps tile draw order consistent as tiles move up or down the
				// screen.
				posZ += 0.00001f;
				break;
			case 1:
				posX += nodeOffX;
				posY += nodeOffY;
				posZ -= 0.00001f;
				break;
			case 2:
				posX += nodeOffX;
				posY -= nodeOffY;
				posZ += 0.00001f;
				break;
			case 3:
				posX -= nodeOffX;
				posY += nodeOffY;
				posZ -= 0.00001f;
				break;
			}
			/// <summary>
			/// 创建节点
			/// </summary>
			if (p1.next == null)
			{
				p1.next = new MapNode(road1, p1.index + 1, direction, posX, posY, posZ);
			}
			return p1.next;
		}
	}
}
