using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace quavoza
{
    /// <summary>
    /// LAN scan: tries a TCP connection to the port on hosts 1-254 of the address's /24 network,
    /// spread over n background threads, and lists the addresses that accepted.
    /// </summary>
    public static class PortScan
    {
        /// <summary>Set when every host was tried; the reader clears it.</summary>
        public static bool isScanOver;
        public static int runningThreadCount;
        /// <summary>The address tried last.</summary>
        public static string curServerIp;
        /// <summary>Milliseconds to wait for each host.</summary>
        private const int timeout = 300;

        private static List<string> openedIPs = new List<string>();
        private static int scannedCount;

        public static void ScanAreaIP(string ip, int port, int n)
        {
            string head = ip.Substring(0, ip.LastIndexOf('.') + 1);
            lock (openedIPs)
            {
                openedIPs.Clear();
            }
            scannedCount = 0;
            isScanOver = false;
            if (n < 1)
            {
                n = 1;
            }
            runningThreadCount = n;
            for (int t = 0; t < n; t++)
            {
                int first = t + 1;
                Thread thread = new Thread(() => scan(head, port, first, n));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private static void scan(string head, int port, int first, int step)
        {
            for (int host = first; host < 255; host += step)
            {
                string ip = head + host;
                curServerIp = ip;
                if (isOpen(ip, port))
                {
                    lock (openedIPs)
                    {
                        openedIPs.Add(ip);
                    }
                }
                Interlocked.Increment(ref scannedCount);
            }
            if (Interlocked.Decrement(ref runningThreadCount) == 0)
            {
                isScanOver = true;
            }
        }

        private static bool isOpen(string ip, int port)
        {
            try
            {
                using (TcpClient tc = new TcpClient())
                {
                    return tc.ConnectAsync(ip, port).Wait(timeout) && tc.Connected;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public static List<string> getOpenedPortsIP()
        {
            lock (openedIPs)
            {
                return new List<string>(openedIPs);
            }
        }

        public static int getScannedCount()
        {
            return scannedCount;
        }
    }
}
