/*
 * Walks the user through finding a game server in an immediate-mode GUI, with drawIp called each
 * GUI pass and dispatching on ipstate. State 0 lists the local addresses; picking one moves to 1,
 * where clicking the address starts PortScan over its range. State 2 shows scan progress until
 * PortScan reports done, then lists the servers found; picking one stores it in selectIp and moves
 * to state 3, which no case draws.
 */
using System;

namespace quavoza
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Sockets;
    using System.Net;
    using UnityEngine;

    public class YXFindIP
    {
        private IPAddress[] ips;
        private int ipstate = 0;
        private string selectIp;
        private string allServerIp;
        private int allServerIpLength;    
        
        public YXFindIP()
        {

        }

        public void drawIp(YXGraphics g)
        {
            switch (ipstate)
            {
                case 0:
                    getIp(g);
                    break;
                case 1:
                    scanIp(g);
                    break;
                case 2:
                    getServerIp(g);
                    break;
            }
        }

        // 获取本机ip
        public void getIp(YXGraphics g)
        {
            g.setColor(0xff0000, 0xff);
            // The local address list is fetched only on the first pass and reused on every later
            // frame.
            if (ips == null)
            {
                ips = Server.GetIPS();
            }
            string s = string.Empty;
            for (int i = 0; i < ips.Length; i++)
            {
                s += ips[i];
                if (i < ips.Length - 1)
                {
                    s += "\n";
                }
            }

            GUIContent guic = g.getGUIContent(s);
            Rect r = g.getStringRect(guic, 50f, 50f);
            r = MathC.align(r, new float[] { 0f, 0f, yxpublic.pwidth(), yxpublic.pheight() }, 0x03);
            // Each row gets a label-less button one font height tall, laid under the text drawn
            // afterwards; with three addresses and a font height of 20 the buttons sit at r.y, r.y
            // + 20 and r.y + 40.
            for (int i = 0; i < ips.Length; i++)
            {
                if (GUI.Button(new Rect(r.x, r.y + i * g.FontHeight(), r.width, g.FontHeight()), string.Empty))
                {
                    ipstate = 1;
                    // Appending string.Empty turns the IPAddress into its text form.
                    selectIp = ips[i] + string.Empty;
                    break;
                }
            }
            g.drawString(guic, r);
        }

        // 扫描IP段
        public void scanIp(YXGraphics g)
        {
            g.setColor(0xff0000, 0xff);
            GUIContent guic = g.getGUIContent(selectIp);
            Rect r = g.getStringRect(guic, 50f, 50f);
            r = MathC.align(r, new float[] { 0f, 0f, yxpublic.pwidth(), yxpublic.pheight() }, 0x03);
            if (GUI.Button(r, string.Empty))
            {
                ipstate = 2;

                //开始端口扫描
                PortScan.ScanAreaIP(selectIp, 12136, 1);
            }
            g.drawString(guic, r); 
        }

        // 获取服务器IP
        public void getServerIp(YXGraphics g)
        {
            // The scan result is taken once per completion: clearing isScanOver stops the list
            // being rebuilt on later frames.
            if (PortScan.isScanOver)
            {
                List<string> lIP = PortScan.getOpenedPortsIP();                
                PortScan.isScanOver = false;
                allServerIp = string.Empty;
                if (lIP.Count < 1)
                {
                    // The message counts as a single row, so the button loop below gives it one
                    // row.
                    allServerIp = "没有可用服务器";
                    allServerIpLength = 1;
                }
                else
                {
                    for (int i = 0; i < lIP.Count; i++)
                    {
                        allServerIp += lIP[i];
                        // Every address, the last included, ends in a newline, so Split yields one
                        // extra empty entry that the row loop never reaches because it stops at
                        // allServerIpLength.
                        allServerIp += "\n";
                    }
                    allServerIpLength = lIP.Count;
                }
            }            

            // allServerIp stays null until the first completed scan, so until then a progress line
            // with the scanned and running-thread counts is shown.
            if (allServerIp == null)
            {
                g.setColor(0xff0000, 0xff);
                GUIContent guic = g.getGUIContent("扫描(" + PortScan.getScannedCount() + "," + PortScan.runningThreadCount + ")IP:" + PortScan.curServerIp);
                Rect r = g.getStringRect(guic, 50f, 50f);
                r = MathC.align(r, new float[] { 0f, 0f, yxpublic.pwidth(), yxpublic.pheight() }, 0x03);
                
                if (GUI.Button(r, string.Empty))
                {
                }
                g.drawString(guic, r);

            }
            else
            {
                g.setColor(0xff0000, 0xff);
                GUIContent guic = g.getGUIContent(allServerIp);
                Rect r = g.getStringRect(guic, 50f, 50f);
                r = MathC.align(r, new float[] { 0f, 0f, yxpublic.pwidth(), yxpublic.pheight() }, 0x03);

                for (int i = 0; i < allServerIpLength; i++)
                {
                    if (GUI.Button(new Rect(r.x, r.y + i * g.FontHeight(), r.width, g.FontHeight()), string.Empty))
                    {
                        ipstate = 3;
                        selectIp = allServerIp.Split('\n')[i];
                        break;
                    }
                }
                g.drawString(guic, r);
            }
        }
    }
}
