using UnityEngine;
using quavoza;

namespace quavoza
{
	/// <summary>
	/// 在Client里面的数据.
	/// </summary>
	public class ClientData
	{
		public long[] gameInfo=new long[]{-1,0,0};
		
		///<summary>
		///向对方传输数据的接口
		///</summary>
		public CommunicationInterface ci;

		public Client client;

		public string userName;

		public virtual void dispose()
		{
			client=null;
			userName=null;
		}
		
		public virtual void getBaseAtrribute(int cindex=-1)
		{
			gameInfo[2]=MathC.getrandom(2);
			string[] names={"张三","李四","王二","王五","小张"};
			userName=names[MathC.getrandom(names.Length)];
		}

		public void clone(ClientData sd)
		{
			sd.ci=ci;
			sd.client=client;
			YXSystem.arraycopy(gameInfo,0,sd.gameInfo,0,gameInfo.Length);
			sd.userName=userName;
		}

		public void addToVector(Vector ve)
		{
			ve.add(gameInfo);
			ve.add(userName);
		}

		public void loadFromVector(Vector ve,ref int index)
		{
			gameInfo=(long[])ve.elementAt(index++);
			userName=(string)ve.elementAt(index++);
		}

		public void setUserId(long userId1)
		{
			System.Threading.Monitor.Enter(gameInfo);
			try
			{
				gameInfo[0]=userId1;
			}
			catch(System.Exception e)
			{
				Debuger.Log(e.ToString());
			}
			System.Threading.Monitor.Exit(gameInfo);
		}

		public virtual Vector getData(int type,object obj=null)
		{
			return null;
		}

		public virtual void setData(int inTimes,int type,Vector data,int sendType=0)
		{
		}
	}
}
