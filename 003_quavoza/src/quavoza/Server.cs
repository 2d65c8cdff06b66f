using System;
using System.Net.Sockets;
using System.Net;
namespace quavoza
{
	///<summary>
	///<font color='#469EE2'><b>电脑</b></font><sp />是服务端,可以接受多少
	///<font color='#469EE2'><b>手机</b></font><sp />的连接,<sp />磁盘\n
	///通信服务器端.
	///</summary>
	public class Server
	{
		public delegate void TYPE_S_0(Client cl1, int type1, Vector datas, int inTimes);

		public delegate bool TYPE_0();

		public delegate bool TYPE_3(Client client1);

		public const int MAX_LINK = 200;
		
		public int heartBeatTime;

		public Vector clients = new Vector(0);

		public TYPE_3 S_CONNECTION_BROKEN_RECONNECT;

		public TYPE_0 S_CLIENT_CANCONNECT_SERVER;

		public TYPE_S_0 SM_init;

		public bool isComputer;

		public ServerData serverData;

		///<summary>
		///向对方传输数据的接口
		///</summary>
		public CommunicationInterface ci;

		public int serverPort;

		private TcpListener TcpListen;

		private bool bListener = true;

		public ConnectionListen listen;

		public string serverFolder;

		private int waitTime;

		private System.Threading.Thread thread;

		private System.Threading.Thread checkThread;

		public Server(ConnectionListen listen1, CommunicationInterface ci1, ServerData sd)
		{
			isComputer = true;
			serverData = sd;
			ci = ci1;
			listen = listen1;
			ci.initServerDelegate(this);
			removeDisableConnect(false);
			Debuger.Log("单机模式服务器正在运行:");
		}

		public Server(int serverPort1, string serverFolder, ConnectionListen listen1, int waitTime1, CommunicationInterface ci1, ServerData sd)
		{
			serverData = sd;
			waitTime = waitTime1;
			this.serverFolder = serverFolder;
			serverPort = serverPort1;
			TcpListen = new TcpListener(serverPort);
			TcpListen.Start();
			ci = ci1;
			listen = listen1;
			ci.initServerDelegate(this);
			removeDisableConnect(false);
			thread = new System.Threading.Thread(run);
			thread.IsBackground = true;
			thread.Start();
			Debuger.Log("服务器正在运行:" + serverPort1);
		}

		///<summary>
		///如果连接是断开的移除连接.
		///</summary>
		public void removeDisableConnect(object isChecking)
		{
			bool check = (bool)isChecking;
			if (!check)
			{
				checkThread = new System.Threading.Thread(removeDisableConnect);
				checkThread.IsBackground = true;
				checkThread.Start(true);
			}
			else
			{
				while (bListener)
				{
					System.Threading.Thread.Sleep(1000);
					for (int i = 0; i < clients.size(); )
					{
						Client c = (Client)clients.elementAt(i);
						if (c.isClosed(false))
						{
							if (removeClients(c))
							{
								continue;
							}
						}
						i++;
					}
					if (heartBeatTime < 5)
					{
						heartBeatTime++;
					}
					else
					{
						heartBeatTime = 0;
					}
				}
			}
		}

		///<summary>
		///0 连接 1 大于最多连接
		///</summary>
		public int canConnected()
		{
			bool b = true;
			if (S_CLIENT_CANCONNECT_SERVER != null)
			{
				b = S_CLIENT_CANCONNECT_SERVER();
			}
			if (b && clients.size() < MAX_LINK)
			{
				return 0;
			}
			return b ? 1 : 2;
		}

		private void run()
		{
			while (bListener)
			{
				Socket socket;
				try
				{
					socket = TcpListen.AcceptSocket();
				}
				catch (Exception) when (!bListener)
				{
					break; // Close stopped the listener
				}
				System.Threading.Thread.Sleep(1000);
				int type = canConnected();
				if (type == 0)
				{
					Client cl = new Client(this, socket, waitTime);
					clients.add(cl);
				}
				else
				{
					if (socket != null)
					{
						if (socket.Connected)
						{
							socket.Shutdown(SocketShutdown.Both);
						}
						if (socket != null)
						{
							socket.Close();
						}
					}
					socket = null;
					if (type == 1)
					{
						executionInfo(true, 15);
					}
					else
					{
						executionInfo(true, 20);
					}
				}
			}
		}

		public void setListen(ConnectionListen lis)
		{
			listen = lis;
		}

		///<summary>
		///断开所有连接.
		///</summary>
		public void dispose()
		{
			Close();
			if (serverData != null)
			{
				serverData.dispose();
				serverData = null;
			}
		}

		public void Close()
		{
			bListener = false;
			if (TcpListen != null)
			{
				TcpListen.Stop();
			}
			TcpListen = null;
			if (checkThread != null)
			{
				checkThread.Join(2000);
				checkThread = null;
			}
			for (int i = 0; i < clients.size(); i++)
			{
				Client cl = (Client)clients.elementAt(i);
				cl.Close(true, false, true);
			}
			clients.removeAllElements();
			if (thread != null)
			{
				thread.Join(2000);
				thread = null;
			}
			listen = null;
		}

		///<summary>
		///客户端的数量.
		///</summary>
		public int getLinkNumber()
		{
			return clients.size();
		}

		///<summary>
		///删除用户的信息.
		///</summary>
		public void disconnectionClient(Client cl)
		{
			if (cl != null)
			{
				cl.Close(true, false, true);
			}
		}

		///<summary>
		///执行消息.
		///</summary>
		public void executionInfo(bool isServer, int type)
		{
			if (listen != null)
			{
				listen.executionInfo(isServer, type, isComputer);
			}
		}

		public void send(int type, object data1, int index)
		{
			if (index < clients.size())
			{
				Client client = (Client)clients.elementAt(index);
				send(type, data1, client);
			}
		}

		public void send(int type, object data1, Client cl)
		{
			bool isSingle = cl.isComputer;
			byte[] data = null;
			if (data1 is byte[])
			{
				data = (byte[])data1;
			}
			else if (data1 is Vector)
			{
				Vector vector = (Vector)data1;
				data = mvs.saveDatas(vector, null);
				if (SM_init != null)
				{
					System.Threading.Monitor.Enter(listen);
					try
					{
						int clType = cl.ClientType;
						if (isSingle)
						{
							cl.ClientType = 2;
						}
						SM_init(cl, type, vector, 0);
						if (isSingle)
						{
							cl.ClientType = clType;
						}
					}
					catch (Exception e)
					{
						Debuger.Log(e.ToString());
					}
					System.Threading.Monitor.Exit(listen);
				}
			}
			if (cl.isClosed(false))
			{
				return;
			}
			int type1 = cl.ClientType;
			if (isSingle)
			{
				cl.ClientType = 2;
			}
			cl.send(type, data.Length, data);
			if (isSingle)
			{
				cl.ClientType = type1;
			}
		}

		public void send(int type, object data1, Client[] excludeClient = null, Client specialCleint = null, object data2 = null)
		{
			byte[] data = null;
			if (data1 is byte[])
			{
				data = (byte[])data1;
			}
			else if (data1 is Vector)
			{
				data = mvs.saveDatas((Vector)data1, null);
			}
			int index = 0;
			int inTimes = 0;
			for (; index < clients.size(); index++)
			{
				Client cl = (Client)clients.elementAt(index);
				if (excludeClient != null)
				{
					bool flag = false;
					for (int i = 0; i < excludeClient.Length; i++)
					{
						if (cl == excludeClient[i])
						{
							flag = true;
							break;
						}
					}
					if (flag)
					{
						continue;
					}
				}
				bool isSingle = cl.isComputer;
				if (data1 is Vector && SM_init != null)
				{
					System.Threading.Monitor.Enter(listen);
					try
					{
						if (cl != null)
						{
							int clType = cl.ClientType;
							if (isSingle)
							{
								cl.ClientType = 2;
							}
							if (specialCleint == cl && data2 != null && data2 is Vector)
							{
								SM_init(cl, type, (Vector)data2, inTimes++);
							}
							else
							{
								SM_init(cl, type, (Vector)data1, inTimes++);
							}
							if (isSingle)
							{
								cl.ClientType = clType;
							}
						}
					}
					catch (Exception e)
					{
						Debuger.Log(e.ToString());
					}
					System.Threading.Monitor.Exit(listen);
				}
				if (cl.isClosed(false))
				{
					continue;
				}
				int type1 = cl.ClientType;
				if (isSingle)
				{
					cl.ClientType = 2;
				}
				if (specialCleint == cl && data2 != null)
				{
					if (data2 is byte[])
					{
						data = (byte[])data2;
					}
					else if (data2 is Vector)
					{
						data = mvs.saveDatas((Vector)data2, null);
					}
				}
				cl.send(type, data.Length, data);
				if (isSingle)
				{
					cl.ClientType = type1;
				}
			}
		}

		/// <summary>
		/// 获得ip.
		/// </summary>
		public static IPAddress GetIP(bool notLocalAddress = false){
		    IPAddress[] addresses = GetIPS();
            if(notLocalAddress&&addresses.Length>1){
                for(int i=0;i<addresses.Length;i++){
                    string str = addresses[i].ToString();
                    if(str.StartsWith("127.0.0.1")){
                        continue;
                    }
                    return addresses[i];
                }
            }
		    return addresses[0];
		}
		
		public static IPAddress[] GetIPS(){
			System.Net.IPHostEntry IPHost = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
	        System.Net.IPAddress[] addresses = IPHost.AddressList;
	        return addresses;
		}

		///<summary>
		///移除连接.
		///</summary>
		public bool removeClients(Client cl)
		{
			if (S_CONNECTION_BROKEN_RECONNECT != null && S_CONNECTION_BROKEN_RECONNECT(cl))
			{
				return false;
			}
			clients.remove(cl);
			return true;
		}
	}
}
