using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using quavoza;
using UnityEngine;
using Xunit;

namespace Quavoza.Tests
{
    /// <summary>Faults on the jobs' paths, each driven through the game's own code.</summary>
    public class FaultTests
    {
        /// <summary>Waits up to 5 s for done.</summary>
        static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(50);
            Assert.True(done());
        }

        static byte[] Read(NetworkStream ns, int len)
        {
            byte[] b = new byte[len];
            for (int off = 0, n; off < len; off += n) Assert.True((n = ns.Read(b, off, len - off)) > 0);
            return b;
        }

        // LAN play over TCP: a record each way in the server's framing (type, length, data), then Close ends the
        // connection and frees the port (it called Thread.Abort, which throws on .NET).
        [Fact]
        public void ServerCloseEndsItsClientsAndFreesThePort()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            GameJobTests.Inbox inbox = new GameJobTests.Inbox();
            CommunicationInterface ci = new CommunicationInterface();
            Server server = new Server(port, null, inbox, 0, ci, new ServerData(ci));
            Vector record = new Vector();
            record.addElement("玩家");
            using (TcpClient tc = new TcpClient())
            {
                tc.Connect(IPAddress.Loopback, port);
                tc.ReceiveTimeout = 5000;
                NetworkStream ns = tc.GetStream();
                Wait(() => server.getLinkNumber() == 1);
                server.send(7, record, 0);
                byte[] head = Read(ns, 8);
                Assert.Equal(7, BinaryPrimitives.ReadInt32BigEndian(head));
                Assert.Equal("玩家", mvs.getDatas(Read(ns, BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(4)))).elementAt(0));
                byte[] data = mvs.saveDatas(record, null);
                byte[] frame = new byte[8 + data.Length];
                BinaryPrimitives.WriteInt32BigEndian(frame, 9);
                BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), data.Length);
                data.CopyTo(frame, 8);
                ns.Write(frame, 0, frame.Length);
                Wait(() => inbox.type == 9);
                Assert.Equal("玩家", mvs.getDatas(inbox.data).elementAt(0));

                server.Close();
                Assert.Equal(0, ns.Read(new byte[1], 0, 1)); // the client sees the end
                Assert.Equal(0, server.getLinkNumber());
            }
            using (TcpClient again = new TcpClient())
            {
                SocketException refused = Assert.Throws<SocketException>(() => again.Connect(IPAddress.Loopback, port));
                Assert.Equal(SocketError.ConnectionRefused, refused.SocketErrorCode);
            }
        }

        /// <summary>Draws YXFindIP once with a press on row `row` of the text block it draws centred.</summary>
        static void PressRow(YXFindIP find, YXGraphics g, string text, int row)
        {
            Rect r = MathC.align(g.getStringRect(g.getGUIContent(text), 50f, 50f), new float[] { 0f, 0f, yxpublic.pwidth(), yxpublic.pheight() }, 0x03);
            UnityEngine.Event.current = new UnityEngine.Event { type = EventType.MouseDown, mousePosition = new Vector2(r.x + 1, r.y + (row + 0.5f) * g.FontHeight()) };
            find.drawIp(g);
            UnityEngine.Event.current = new UnityEngine.Event { type = EventType.Repaint };
        }

        // LAN server list: after a scan of the picked local address's network (here 127.0.0.x), picking the second
        // server found takes that server, not the second local address (there is none: it threw).
        [Fact]
        public void FindIPTakesThePickedServer()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            TcpListener a = new TcpListener(IPAddress.Parse("127.0.0.2"), 12136), b = new TcpListener(IPAddress.Parse("127.0.0.3"), 12136);
            a.Start();
            b.Start();
            try
            {
                YXFindIP find = new YXFindIP();
                YXGraphics g = new YXGraphics();
                var field = (string name) => typeof(YXFindIP).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                field("ips").SetValue(find, new[] { IPAddress.Loopback }); // the machine's one local address, so the scan stays on loopback
                PressRow(find, g, "127.0.0.1", 0);
                PressRow(find, g, "127.0.0.1", 0); // confirm: the scan starts
                Wait(() => PortScan.isScanOver);
                find.drawIp(g);
                PressRow(find, g, "127.0.0.2\n127.0.0.3\n", 1);
                Assert.Equal("127.0.0.3", field("selectIp").GetValue(find));
            }
            finally
            {
                a.Stop();
                b.Stop();
            }
        }

        // Plane demo: a new drag starts where the finger lands, so pressing away from the last release does not
        // move the plane (it jumped by the offset from the release point); moving the finger then moves it.
        [Fact]
        public void PlaneHeroDragStartsAtThePress()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            GameObject host = new GameObject("canvas");
            host.SetActive(false); // only the pointer state and camera of the canvas are read
            YXCanvas canvas = YXCanvas.canvas = host.AddComponent<YXCanvas>();
            canvas.camera2d = new GameObject("camera2d").AddComponent<Camera>();
            canvas.camera2d.orthographic = true;
            GameObject plane = new GameObject("plane");
            new GameObject("fashe").transform.SetParent(plane.transform);
            MovePlane_hero hero = plane.AddComponent<MovePlane_hero>();
            hero.fire = false; // no bullet prefab
            MovePlane_hero.firstMove = false;
            void Pointer(int state, float x, float y)
            {
                canvas.pointerState = state;
                canvas.px = canvas.dragX = x;
                canvas.py = canvas.dragY = y;
                EngineHost.Frame();
            }
            Pointer(YXCanvas.POINTER_STATE_FIRST_DOWN, 100, 100);
            Pointer(YXCanvas.POINTER_STATE_FIRST_UP, 100, 100);
            Vector3 start = plane.transform.position;
            Pointer(YXCanvas.POINTER_STATE_FIRST_DOWN, 300, 200);
            Pointer(YXCanvas.POINTER_STATE_MOVEING, 300, 200);
            Assert.True(Vector3.Distance(start, plane.transform.position) < 1e-3f);
            Pointer(YXCanvas.POINTER_STATE_MOVEING, 340, 200);
            Assert.True(plane.transform.position.x > start.x + 1e-3f);
            YXCanvas.canvas = null;
        }

        /// <summary>A UI object named name under parent.</summary>
        static GameObject UI(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent);
            return go;
        }

        // Battle talk: a line of a talk is cloned from its template into the Panel and shown; the templates are
        // moved out of the Panel (no line was ever visible, and the Left template stayed among the lines).
        [Fact]
        public void TalkLineIsShownInThePanel()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            EngineHost.ResourcesPath = System.IO.Path.GetTempPath(); // no head images: a blank head
            GameObject talk = new GameObject("talk"); // stand-in for the talk window prefab: the objects Awake and changeText look up
            Transform rect = UI("Rect", UI("list", talk.transform).transform).transform;
            Transform panel = UI("Panel", rect).transform;
            foreach (string side in new[] { "Left", "Right" })
            {
                Transform item = UI("GameObject", UI(side, panel).transform).transform;
                UI("Text_Name", item, typeof(UnityEngine.UI.Text));
                UI("Text_Info", item, typeof(UnityEngine.UI.Text));
                UI("Image_Head", item, typeof(UnityEngine.UI.Image));
            }
            YXTalkControl tc = talk.AddComponent<YXTalkControl>();
            YXTalkControl.talkStr = new[] { "甲:[甲,1,0]:你好" };
            tc.changeText();
            Assert.Equal(1, panel.childCount);
            GameObject line = panel.GetChild(0).gameObject;
            Assert.True(line.activeInHierarchy);
            Assert.Equal("你好", line.transform.Find("GameObject/Text_Info").GetComponent<UnityEngine.UI.Text>().text);
        }

        // UI helper: a text reference left empty is filled with the Text found at the path under the parent.
        [Fact]
        public void CheckChildTextHandsBackTheTextItFinds()
        {
            EngineHost.Reset();
            GameObject label = UI("Label", UI("Panel", new GameObject("window").transform).transform, typeof(UnityEngine.UI.Text));
            UnityEngine.UI.Text txt = null;
            NUITools.CheckChildText(ref txt, "Label", label.transform.parent);
            Assert.Same(label.GetComponent<UnityEngine.UI.Text>(), txt);
        }
    }
}
