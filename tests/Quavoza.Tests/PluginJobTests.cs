using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using cn.bmob.api;
using CSLE;
using MyJson;
using quavoza;
using UnityEngine;
using Xunit;

namespace Quavoza.Tests
{
    /// <summary>The game's jobs that run on third-party code (stand-ins in stubs/Plugins), driven through the game's own classes.</summary>
    public class PluginJobTests
    {
        static List<string> Begin()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            List<string> lines = new List<string>();
            EngineHost.Output = l => { lock (lines) lines.Add(l); };
            return lines;
        }

        static float Gap(Vector3 a, Vector3 b) { return Vector3.Distance(a, b); }

        [Fact]
        public void MoveOrbitSlidesTheShotToItsEndPosition()
        {
            Begin();
            GameObject shot = new GameObject("shot");
            YXMoveOrbit orbit = shot.AddComponent<YXMoveOrbit>();
            orbit.endPos = new Vector3(3, -6, 0);
            orbit.move(); // type 0: a YXITweenLerp MoveTo over 0.3 s
            EngineHost.Frames(6);
            Assert.InRange(shot.transform.position.x, 0.5f, 2.5f);
            EngineHost.Frames(10);
            Assert.True(Gap(orbit.endPos, shot.transform.position) < 1e-4f);
        }

        [Fact]
        public void ITweenLerpMovesAUIElementScalesItReportsEachEndThenDestroysIt()
        {
            Begin();
            GameObject panel = new GameObject("panel");
            RectTransform rt = panel.AddComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(10, 20);
            YXITweenLerp lerp = panel.AddComponent<YXITweenLerp>();
            lerp.moveType = YXITweenLerp.MoveType.RectTramsformTo;
            lerp.position = new Vector3(110, -30, 0);
            lerp.scaleType = YXITweenLerp.ScaleType.ScaleTo;
            lerp.scale = new Vector3(2, 2, 1);
            lerp.allTime = 0.5f;
            lerp.easeMoveType = lerp.easeScaleType = iTween.EaseType.linear;
            lerp.moveEndDestroy = true;
            lerp.addMmoveEndDestroyTime = 1;
            List<Vector2> steps = new List<Vector2>();
            List<string> ends = new List<string>();
            lerp.RectTramsformToCallBack = steps.Add;
            lerp.allCompleteCallBack2 = (l, m) => ends.Add(m);
            lerp.start = true;
            EngineHost.Frames(20);
            Assert.Equal(new Vector2(110, -30), rt.anchoredPosition);
            Assert.Equal(2f, panel.transform.localScale.x, 3);
            Assert.True(steps.Count > 5 && steps[1].x > steps[0].x && steps[1].x < 110);
            Assert.Equal(2, ends.Count);
            Assert.Contains("endValueTo", ends);
            Assert.Contains("endScaleTo", ends);
            Assert.True(panel != null);
            EngineHost.Frames(30); // allTime + delay + 1 s extra
            Assert.True(panel == null);
        }

        [Fact]
        public void PathLerpCarriesTheObjectAlongTheITweenPathAndFacesAhead()
        {
            List<string> log = Begin();
            GameObject pathObj = new GameObject("path");
            pathObj.transform.position = new Vector3(1, 1, 0);
            iTweenPath path = pathObj.AddComponent<iTweenPath>();
            path.nodes = new List<Vector3> { Vector3.zero, new Vector3(2, 0, 0), new Vector3(4, 2, 0) };
            GameObject car = new GameObject("car");
            YXITweenPathLerp lerp = car.AddComponent<YXITweenPathLerp>();
            lerp.yxorbitPath = path;
            lerp.allTime = 1;
            lerp.easeMoveType = iTween.EaseType.linear;
            lerp.start = true;
            EngineHost.Frames(16);
            Assert.InRange(lerp.percentage, 0.3f, 0.7f);
            Assert.InRange(car.transform.position.x, 2f, 4f);
            Assert.True(car.transform.up.x > 0.7f);
            EngineHost.Frames(20);
            Assert.Equal(1f, lerp.percentage);
            Assert.True(Gap(new Vector3(5, 3, 0), car.transform.position) < 1e-3f);
            Assert.Contains("endValueTo", log);
        }

        // A path lerp that moves another object turns that object to face ahead, not its own.
        [Fact]
        public void PathLerpTurnsTheObjectItMoves()
        {
            Begin();
            GameObject pathObj = new GameObject("path");
            iTweenPath path = pathObj.AddComponent<iTweenPath>();
            path.nodes = new List<Vector3> { Vector3.zero, new Vector3(2, 0, 0), new Vector3(4, 2, 0) };
            GameObject car = new GameObject("car");
            car.transform.position = new Vector3(0, -5, 0);
            YXITweenPathLerp lerp = new GameObject("driver").AddComponent<YXITweenPathLerp>();
            lerp.yxorbitPath = path;
            lerp.moveObject = car;
            lerp.allTime = 1;
            lerp.start = true;
            EngineHost.Frames(16);
            Assert.True(car.transform.up.x > 0.7f);
            Assert.Equal(Vector3.up, lerp.transform.up);
        }

        [Fact]
        public void ParabolaOrbitArcsToTheTargetThenDropsTheEffectAndRemovesItself()
        {
            Begin();
            GameObject layer = new GameObject("layer");
            GameObject arrow = new GameObject("arrow");
            arrow.transform.parent = layer.transform;
            new GameObject("sprite").transform.parent = arrow.transform;
            YXMoveOrbit orbit = arrow.AddComponent<YXMoveOrbit>();
            orbit.type = 1;
            orbit.endPos = new Vector3(8, 0, 0);
            orbit.endEffect = new GameObject("spark");
            orbit.endEffectLayerName = "Default";
            orbit.move();
            float top = 0;
            for (int i = 0; i < 40; i++)
            {
                EngineHost.Frame();
                if (arrow != null) top = Math.Max(top, arrow.transform.position.y);
            }
            Assert.InRange(top, 2.5f, 3.001f);
            Assert.True(arrow == null);
            GameObject spark = GameObject.Find("spark(Clone)");
            Assert.True(Gap(orbit.endPos, spark.transform.position) < 0.2f);
        }

        /// <summary>A version list and files served on 127.0.0.1 under /unityRes/, as the update server holds them;
        /// the first reply comes firstDelayMs late.</summary>
        sealed class UpdateServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly string Url;

            public UpdateServer(Dictionary<string, string> files, int firstDelayMs = 0)
            {
                Url = "http://127.0.0.1:" + FreePort() + "/";
                listener.Prefixes.Add(Url);
                listener.Start();
                new Thread(() =>
                {
                    while (true)
                    {
                        HttpListenerContext ctx;
                        try { ctx = listener.GetContext(); } catch (Exception) { return; }
                        Thread.Sleep(firstDelayMs);
                        firstDelayMs = 0;
                        string name = ctx.Request.Url.AbsolutePath.Substring("/unityRes/".Length).TrimStart('/');
                        string body;
                        ctx.Response.StatusCode = files.TryGetValue(name, out body) ? 200 : 404;
                        byte[] data = Encoding.UTF8.GetBytes(body ?? "");
                        ctx.Response.OutputStream.Write(data, 0, data.Length);
                        ctx.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            public static int FreePort()
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                return port;
            }

            public void Dispose() { listener.Close(); }
        }

        /// <summary>The scene's YXCanvas (paintCanvas in the game) only as YXCanvas.canvas, which runs resdown's coroutines;
        /// YXCanvas.Awake would load the table store, which these tests do not have.</summary>
        class CanvasHost : YXCanvas { new void Awake() { canvas = this; } }

        /// <summary>
        /// initGame as YXInitGame leaves it in connect mode with inGameInit (canvas, resdown), with YXInitGame.Start's
        /// messenger wiring; runs frames until resdown broadcasts its outcome (20 s at most), then settleMs of real time
        /// and 7 s more of game time (past its 5 s server check timeout).
        /// </summary>
        static List<string> RunResdown(string url, int settleMs = 0)
        {
            YXInitGame.resdownSuccessedAction = null;
            YXInitGame.resdownFailAction = null;
            Messenger.Cleanup();
            GameObject scene = new GameObject("settings");
            scene.SetActive(false);
            YXInitGame.instance = scene.AddComponent<YXInitGame>();
            YXInitGame.instance.ResUpdateHttpURL = url;
            GameObject init = new GameObject("initGame");
            init.AddComponent<CanvasHost>().enabled = false;
            init.AddComponent<resdown>().inGameInit = true;
            Messenger.initMessenger(init);
            List<string> heard = new List<string>();
            Messenger.AddListener("resdownSuccessed", () => heard.Add("resdownSuccessed"));
            Messenger.AddListener("resdownFail", () => heard.Add("resdownFail"));
            DateTime end = DateTime.Now.AddSeconds(20);
            while (heard.Count == 0 && DateTime.Now < end)
            {
                EngineHost.Frame();
                Thread.Sleep(2);
            }
            for (end = DateTime.Now.AddMilliseconds(settleMs); DateTime.Now < end; Thread.Sleep(2)) EngineHost.Frame();
            EngineHost.Frames(210);
            YXInitGame.instance = null;
            return heard;
        }

        [Fact]
        public void ResdownFetchesTheChangedFilesOfItsGroupsAndBroadcastsSuccess()
        {
            Begin();
            string cache = Path.Combine(Application.persistentDataPath, "unityRes");
            if (Directory.Exists(cache)) Directory.Delete(cache, true);
            Directory.CreateDirectory(Path.Combine(cache, "unityscript"));
            File.WriteAllText(Path.Combine(cache, "unityscript/a.txt"), "old a");
            File.WriteAllText(Path.Combine(cache, "unityscript/same.txt"), "kept");
            File.WriteAllText(Path.Combine(cache, "vercache.ver.txt"), "unityscript|unityscript/a.txt|1|5\nunityscript|unityscript/same.txt|1|4\n");
            Dictionary<string, string> files = new Dictionary<string, string>
            {
                ["allver.ver.txt"] = "unityscript|unityscript/a.txt|2|5\nunityscript|unityscript/same.txt|1|6\n" +
                                     "default|default/b.bytes|1|5\nandroid|android/c.bytes|1|5\n",
                ["unityscript/a.txt"] = "new a", ["unityscript/same.txt"] = "server", ["default/b.bytes"] = "bbbbb", ["android/c.bytes"] = "ccccc",
            };
            using (UpdateServer server = new UpdateServer(files))
                Assert.Equal(new[] { "resdownSuccessed" }, RunResdown(server.Url + "unityRes/"));
            Assert.Equal("new a", File.ReadAllText(Path.Combine(cache, "unityscript/a.txt")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(cache, "unityscript/same.txt")));
            Assert.Equal("bbbbb", File.ReadAllText(Path.Combine(cache, "default/b.bytes")));
            Assert.False(File.Exists(Path.Combine(cache, "android/c.bytes")));
            Assert.Contains("default|default/b.bytes|1|5", File.ReadAllText(Path.Combine(cache, "vercache.ver.txt")));
        }

        [Fact]
        public void ResdownWithTheServerDownBroadcastsFailure()
        {
            Begin();
            string cache = Path.Combine(Application.persistentDataPath, "unityRes");
            if (Directory.Exists(cache)) Directory.Delete(cache, true);
            Assert.Equal(new[] { "resdownFail" }, RunResdown("http://127.0.0.1:" + UpdateServer.FreePort() + "/unityRes/"));
            Assert.False(Directory.Exists(Path.Combine(cache, "default")));
        }

        // Resource update: a server that answers after the 5 s check has given up leaves the failure standing (the
        // update started anyway once the reply came); a version list that can't be read ends in failure too (the
        // update hung with no outcome).
        [Fact]
        public void ResdownFailsForALateServerAndForAnUnreadableVersionList()
        {
            Begin();
            string cache = Path.Combine(Application.persistentDataPath, "unityRes");
            if (Directory.Exists(cache)) Directory.Delete(cache, true);
            Dictionary<string, string> files = new Dictionary<string, string> { ["allver.ver.txt"] = "default|default/b.bytes|1|5\n", ["default/b.bytes"] = "bbbbb" };
            using (UpdateServer late = new UpdateServer(files, 3000))
                Assert.Equal(new[] { "resdownFail" }, RunResdown(late.Url + "unityRes/", 4000));
            Assert.False(File.Exists(Path.Combine(cache, "default/b.bytes")));
            files["allver.ver.txt"] = "default|default/b.bytes\n";
            using (UpdateServer broken = new UpdateServer(files))
                Assert.Equal(new[] { "resdownFail" }, RunResdown(broken.Url + "unityRes/"));
        }

        [Fact]
        public void MessengerHelperSurvivesALevelLoadAndDropsTheListeners()
        {
            Begin();
            Messenger.Cleanup();
            GameObject init = new GameObject("initGame");
            Messenger.initMessenger(init);
            Messenger.initMessenger(init);
            Assert.Single(init.GetComponents<MessengerHelper>());
            int heard = 0;
            Messenger.AddListener("resdownSuccessed", () => heard++);
            Messenger.Broadcast("resdownSuccessed");
            Application.LoadLevel("test1");
            EngineHost.Frames(2);
            Messenger.Broadcast("resdownSuccessed");
            Assert.Equal(1, heard);
            Assert.True(init != null);
        }

        [Fact]
        public void PlatFormTableSeedsEveryChannelOnceAndFindsOneByName()
        {
            Begin();
            BmobUnity bmob = new GameObject("bmob").AddComponent<BmobUnity>();
            string table = "Game_GameUpdataInfoTable_" + Guid.NewGuid().ToString("N");
            YXPlatFormTable.createTable(bmob, table);
            YXPlatFormTable.createTable(bmob, table); // the next login only writes the rows back
            Assert.Equal(16, cn.bmob.tools.BmobMemoryStore.Table(table).Count);
            YXPlatFormTable qq = null, lower = new YXPlatFormTable();
            YXPlatFormTable.getTable(bmob, table, "QQ", t => qq = t);
            YXPlatFormTable.getTable(bmob, table, "qq", t => lower = t);
            Assert.Equal("1.0", qq.version);
            Assert.True(qq.checkUpdata.Get);
            Assert.NotNull(qq.objectId);
            Assert.Null(lower);
        }

        [Fact]
        public void SmoothRandomDriftsALittleEachFrame()
        {
            Begin();
            Vector3 last = SmoothRandom.GetVector3(30);
            float moved = 0, maxStep = 0;
            for (int i = 0; i < 300; i++)
            {
                EngineHost.Frame();
                Vector3 v = SmoothRandom.GetVector3(30);
                maxStep = Math.Max(maxStep, Gap(v, last));
                moved += Gap(v, last);
                last = v;
            }
            Assert.True(moved > 0.2f, "moved " + moved);
            Assert.True(maxStep < moved / 20, "step " + maxStep + " of " + moved);
        }

        [Fact]
        public void MapEditorParsersRebuildATransformAndBoxColliderFromSceneJson()
        {
            Begin();
            IJsonNode node = JsonParser.Parse("{\"Transform\":{\"P\":\"1,2,3\",\"R\":\"(0.0, 90.0, 0.0)\",\"S\":\"2,2,2\"}," +
                                              "\"BoxCollider\":{\"isTrigger\":true,\"center\":\"0,0.5,0\",\"size\":\"1,2,1\"}}");
            GameObject rock = new GameObject("rock");
            BoxCollider box = rock.AddComponent<BoxCollider>();
            ComponentParser.Instance.GetParser(typeof(Transform)).Fill(rock.transform, node.GetDictItem("Transform"));
            ComponentParser.Instance.GetParser(typeof(BoxCollider)).Fill(box, node.GetDictItem("BoxCollider"));
            Assert.Equal(new Vector3(1, 2, 3), rock.transform.localPosition);
            Assert.Equal(90f, rock.transform.localEulerAngles.y, 3);
            Assert.Equal(new Vector3(2, 2, 2), rock.transform.localScale);
            Assert.True(box.isTrigger);
            Assert.Equal(new Vector3(0, 0.5f, 0), box.center);
            Assert.Equal(new Vector3(1, 2, 1), box.size);
        }

        [Fact]
        public void SpineDemosRaiseEventsAndSwitchAnimationsAsTrackTimePasses()
        {
            List<string> log = Begin();
            Debuger.EnableLog = true;
            Debuger.setUserLog(Debuger.USER.all);
            TextAsset json = new TextAsset("{\"animations\":{" +
                "\"jump\":{\"bones\":{\"hip\":{\"translate\":[{\"time\":0},{\"time\":1}]}},\"events\":[{\"time\":0.5,\"name\":\"headPop\",\"int\":7}]}," +
                "\"run\":{\"bones\":{\"hip\":{\"translate\":[{\"time\":0},{\"time\":0.5}]}},\"events\":[{\"time\":0.2,\"name\":\"footstep\",\"int\":1}]}}}");
            GameObject boy = new GameObject("spineboy");
            boy.AddComponent<SkeletonAnimation>().skeletonJSON = json;
            boy.AddComponent<Spineboy>();
            GameObject raptor = new GameObject("raptor");
            SkeletonAnimation raptorAnim = raptor.AddComponent<SkeletonAnimation>();
            raptor.AddComponent<Raptor>();
            EngineHost.Frames(70); // 2.33 s: jump waited 2 s and is at 0.33 s
            Assert.DoesNotContain(log, l => l.Contains("event"));
            Assert.Equal("gungrab", raptorAnim.state.GetCurrent(1).Animation);
            EngineHost.Frames(60); // 4.33 s: jump ended at 3 s, run loops every 0.5 s
            Assert.Single(log, "0 jump: event headPop, 7");
            Assert.Equal(3, log.FindAll(l => l == "0 run: event footstep, 1").Count);
            Assert.Equal("run", boy.GetComponent<SkeletonAnimation>().state.GetCurrent(0).Animation);
        }

        [Fact]
        public void ScriptComponentsRunTheirCSLightClassAndAMissingScriptDoesNothing()
        {
            Begin();
            SType hero = new SType("HeroScript");
            int updates = 0;
            GameObject seen = null;
            hero.functions["Start"] = (c, self, p) => { seen = (GameObject)self.member["gameObject"].value; return null; };
            hero.functions["Update"] = (c, self, p) => { updates++; return null; };
            ScriptMgr.Instance.env.RegType(hero);
            GameObject go = new GameObject("hero");
            YXBaseUnityScript_h script = YXClass_h.AddComponent(go, "HeroScript");
            YXBaseUnityScript_h ghost = YXClass_h.AddComponent(go, "GhostScript");
            EngineHost.Frames(3);
            Assert.Same(go, seen);
            Assert.Equal(3, updates);
            Assert.Same(script, YXClass_h.GetComponent(go, "HeroScript"));
            Assert.Null(ghost.yxclass.type);
            Assert.Null(ghost.yxclass.MemberCall("Start"));
        }

        [Fact]
        public void Test2LoadsTheTestModelAssemblyFromItsBytesAndCallsIt()
        {
            Begin();
            byte[] dll = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "TestModel.dll"));
            Test2 loader = new GameObject("dll").AddComponent<Test2>();
            Model.IO.IClass1 hello = loader.Creat<Model.IO.IClass1>("TestModel.dll", "TestModel", "testmodel.class1", null, dll);
            Assert.Equal("TestModel", hello.GetType().Assembly.GetName().Name);
            Assert.Equal("Hellp Word ! /r/n", Test2.Test(hello));
        }

        [Fact]
        public void Test2StartCallsTheTestModelClassItLoaded()
        {
            List<string> lines = Begin();
            byte[] dll = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "TestModel.dll"));
            Test2 loader = new GameObject("dll").AddComponent<Test2>();
            loader.Creat<Model.IO.IClass1>("TestModel.dll", "TestModel", "TestModel.Class1", null, dll); // keeps the assembly
            EngineHost.Frame(); // Start: its own Creat of TestModel.Class1 from the kept assembly, then the call
            Assert.Contains("Hellp Word ! /r/n", lines);
        }

        [Fact]
        public void PurchasesAndAdsStayShutInTheFreeEditionAndAPaidEditionIsNotCharged()
        {
            Begin();
            AdRequests.log.Clear();
            GameObject host = new GameObject("initGame");
            host.SetActive(false);
            YXInitGame game = host.AddComponent<YXInitGame>();
            YXInitGame.instance = game;
            game.buyType = YXInitGame.BuyType.Bmob;
            game.adcolumnType = YXInitGame.ADColumnType.BaiTong;
            YXUnityBmobControl bmob = host.AddComponent<YXUnityBmobControl>();
            List<string> answers = new List<string>();
            try
            {
                game.setEditionCallBack("0");
                game.pay(0, 6f, "gems", answers.Add);
                YXInitGame.showAdColumn(1);
                Assert.Empty(answers);
                Assert.Empty(AdRequests.log);

                game.setEditionCallBack("1"); // the host says paid edition: the bridges are asked, nothing is charged here
                game.pay(0, 6f, "gems", answers.Add);
                YXInitGame.showAdColumn(1);
                Assert.Empty(answers);
                Assert.Same(bmob, host.GetComponent<YXUnityBmobControl>());
                Assert.Equal("BaiTong", Assert.Single(AdRequests.log).bridge);
            }
            finally
            {
                YXInitGame.FreeEdition = true;
                YXInitGame.instance = null;
            }
        }
    }
}
