using UnityEngine;
using quavoza;

namespace quavoza
{
	///<summary>
	///<b>这个类在服务器端</b><sp />.
	///</summary>
	public class ServerData
	{
		public const int MAX_userAttribute_COUNT=10;

		public long[] gameInfo=new long[]{-1,-1};

		public long[] userId;

		public int[][] userAttribute;

		public string[][] userString;
		
		///<summary>
		///向对方传输数据的接口
		///</summary>
		public CommunicationInterface ci;

		///<summary>
		///最小的人数和最大的人数.
		///</summary>
		public long[] people;

		public Client client;

		public virtual void dispose()
		{
			client=null;
			userId=null;
			userAttribute=null;
			userString=null;
			people=null;
		}

		public void addToVector(Vector ve)
		{
			ve.add(gameInfo);
			ve.add(userId);
			ve.add(people);
			ve.add(userAttribute);
			ve.add(userString);
		}

		public void loadFromVector(Vector ve,ref int index)
		{
			gameInfo=(long[])ve.elementAt(index++);
			userId=(long[])ve.elementAt(index++);
			people=(long[])ve.elementAt(index++);
			userAttribute=(int[][])ve.elementAt(index++);
			userString=(string[][])ve.elementAt(index++);
		}

		public ServerData()
		{
		}

		public ServerData(CommunicationInterface gi)
		{
			ci=gi;
		}

		public void clone(ServerData sd)
		{
			sd.ci=ci;
			sd.client=client;
			YXSystem.arraycopy(gameInfo,0,sd.gameInfo,0,gameInfo.Length);
			sd.userId=(long[])userId.Clone();
			sd.people=(long[])people.Clone();
			YXSystem.arraycopy(userAttribute,ref sd.userAttribute);
			YXSystem.arraycopy(userString,ref sd.userString);
		}

		public virtual Vector getData(int type,Client client1=null,Vector receiveData=null)
		{
			return null;
		}

		public virtual void setData(int inTimes,int type,Vector data, Client client1 = null, int sendType = 0)
		{
		}

		public bool isTooManyPeople(bool min=true)
		{
			int len=getManTotal();
			if(min)
			{
				if(len>=people[0])
				{
					return true;
				}
			}
			else
			{
				if(len>=people[1])
				{
					return true;
				}
			}
			return false;
		}
	
		public int getManTotal()
		{
			int total = 0;
			for (int i = 0; i < userId.Length; i++)
			{
				if (userId[i] != 0)
				{
					total++;
				}
			}
			return total;
		}

		public void printfUserId(string strHead)
		{
			string content=strHead;
			for(int st=0;st<userId.Length;st++)
			{
				content+=userId[st]+",";
			}
			Debuger.Log(content);
		}

		public virtual void initGameData(int gameNameType1)
		{
			gameInfo[1]=gameNameType1;
			gameInfo[0]=YXSystem.currentTimeMillis();
		}

		public int getUserIndex(Client cl)
		{
			if(userId==null||cl==null)
			{
				return -1;
			}
			if(cl.clientData==null)
			{
				return -1;
			}
			long userid1=cl.clientData.gameInfo[0];
			for(int i=0;i<userId.Length;i++)
			{
				if(userId[i]==userid1)
				{
					return i;
				}
			}
			return -1;
		}

		public int getUserIndex(long userId1)
		{
			if(userId==null)
			{
				return -1;
			}
			for(int i=0;i<userId.Length;i++)
			{
				if(userId[i]==userId1)
				{
					return i;
				}
			}
			return -1;
		}

		public long getUserId(int userIndex)
		{
			if(userId==null)
			{
				return 0;
			}
			if (userIndex < 0 || userIndex >= userId.Length)
			{
				return 0;
			}
			return userId[userIndex];
		}
	}
}
