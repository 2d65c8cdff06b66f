using System;
using System.Net.Sockets;
using System.Threading;

namespace quavoza
{
    /// <summary>
    /// One connection of a Server. A frame is the message type and the data length (4-byte
    /// big-endian ints, as InputStream reads them) and then the data; each frame received is
    /// handed to the server's ConnectionListen.run under a lock on the listener. A client made
    /// without a socket is the computer itself (standalone mode): what is sent to it goes
    /// straight to the listener.
    /// </summary>
    public class Client
    {
        public Server server;
        public ClientData clientData;
        public bool isComputer;
        /// <summary>The kind of client; the server sets 2 while it sends to the computer itself.</summary>
        public int ClientType { get; set; }

        private Socket socket;
        private NetworkStream stream;
        private Thread thread;
        private volatile bool closed;

        /// <param name="waitTime">receive timeout in milliseconds; 0 waits forever</param>
        public Client(Server server1, Socket socket1, int waitTime)
        {
            server = server1;
            socket = socket1;
            isComputer = socket1 == null;
            clientData = new ClientData();
            clientData.ci = server.ci;
            clientData.client = this;
            if (!isComputer)
            {
                socket.ReceiveTimeout = waitTime;
                stream = new NetworkStream(socket);
                thread = new Thread(receive);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void receive()
        {
            byte[] head = new byte[8];
            try
            {
                while (!closed && readFully(head))
                {
                    int len = readInt(head, 4);
                    byte[] data = new byte[len];
                    if (!readFully(data))
                    {
                        break;
                    }
                    dispatch(readInt(head, 0), len, data);
                }
            }
            catch (Exception e)
            {
                if (!closed)
                {
                    Debuger.Log(e.ToString());
                }
            }
            closed = true;
        }

        private bool readFully(byte[] buf)
        {
            for (int off = 0, n; off < buf.Length; off += n)
            {
                n = stream.Read(buf, off, buf.Length - off);
                if (n <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        private static int readInt(byte[] b, int off)
        {
            return (b[off] << 24) | (b[off + 1] << 16) | (b[off + 2] << 8) | b[off + 3];
        }

        private static void writeInt(byte[] b, int off, int v)
        {
            b[off] = (byte)(v >> 24);
            b[off + 1] = (byte)(v >> 16);
            b[off + 2] = (byte)(v >> 8);
            b[off + 3] = (byte)v;
        }

        private void dispatch(int type, int len, byte[] data)
        {
            ConnectionListen listen = server.listen;
            if (listen == null)
            {
                return;
            }
            lock (listen)
            {
                listen.run(type, len, data, this);
            }
        }

        /// <summary>Sends one frame: type, len, then len bytes of data.</summary>
        public void send(int type, int len, byte[] data)
        {
            if (isComputer)
            {
                dispatch(type, len, data);
                return;
            }
            if (closed)
            {
                return;
            }
            byte[] frame = new byte[8 + len];
            writeInt(frame, 0, type);
            writeInt(frame, 4, len);
            Array.Copy(data, 0, frame, 8, len);
            lock (this)
            {
                try
                {
                    stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e)
                {
                    Debuger.Log(e.ToString());
                    closed = true;
                }
            }
        }

        /// <summary>
        /// Whether the connection is gone; probe also asks the socket (readable with nothing to
        /// read means the peer closed).
        /// </summary>
        public bool isClosed(bool probe)
        {
            if (closed)
            {
                return true;
            }
            if (isComputer)
            {
                return false;
            }
            if (!socket.Connected)
            {
                return true;
            }
            if (probe)
            {
                try
                {
                    return socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0;
                }
                catch (Exception)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the connection closed; closeSocket shuts the socket, keepClientData keeps
        /// clientData, waitThread waits (up to a second) for the receive thread to end.
        /// </summary>
        public void Close(bool closeSocket, bool keepClientData, bool waitThread)
        {
            closed = true;
            if (closeSocket && socket != null)
            {
                try
                {
                    if (socket.Connected)
                    {
                        socket.Shutdown(SocketShutdown.Both);
                    }
                }
                catch (SocketException)
                {
                }
                socket.Close();
            }
            if (!keepClientData && clientData != null)
            {
                clientData.dispose();
                clientData = null;
            }
            if (waitThread && thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(1000);
            }
        }
    }
}
