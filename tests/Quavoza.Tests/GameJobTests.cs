using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using quavoza;
using UnityEngine;
using Xunit;

namespace Quavoza.Tests
{
    /// <summary>The game's own jobs (002/003) driven as the program joins them, and the rules they rest on.</summary>
    public class GameJobTests
    {
        /// <summary>PlayerPrefs and record files of these tests go to a folder of their own.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void OwnDataFolder() => Environment.SetEnvironmentVariable("QUAVOZA_DATA", TempRoot());

        static string TempRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "quavoza-jobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            return root;
        }

        static byte[] Concat(params object[] records)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0); // BrewGameGzip flag: not packed
            foreach (object r in records)
            {
                byte[] b = YXConversion.saveArrayToByteArray(r, true);
                ms.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }

        /// <summary>A tile map file as YXEditMap reads it; '#' is a wall (layer-2 value 5), 16x16 tiles.</summary>
        static YXScene MapScene(params string[] rows)
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            string root = TempRoot();
            Directory.CreateDirectory(Path.Combine(root, "maps"));
            EngineHost.ResourcesPath = root;
            int lines = rows[0].Length;
            short[][] show = new short[rows.Length][];
            byte[][][] data = new byte[3][][];
            for (int k = 0; k < 3; k++) data[k] = new byte[rows.Length][];
            for (int r = 0; r < rows.Length; r++)
            {
                show[r] = new short[lines];
                for (int k = 0; k < 3; k++) data[k][r] = new byte[lines];
                for (int l = 0; l < lines; l++) data[2][r][l] = (byte)(rows[r][l] == '#' ? 5 : 0);
            }
            File.WriteAllBytes(Path.Combine(root, "maps", "m.data.bytes"), Concat(new byte[] { 0 }, null, null,
                new int[] { 16, 16, lines, rows.Length }, new short[][][] { show }, data, null));
            YXScene scene = new YXScene();
            scene.nmap = new YXEditMap(0, "Resources/maps/m.data", 160, 160, false, false, 0, false, Vector2.one, null, null,
                new int[][] { new int[0], new int[0], new int[] { 5 } }, false, 0);
            scene.yxpath = new YXPath(scene);
            return scene;
        }

        static short[] Path0(YXPath p)
        {
            short[] r = new short[p.ccPathLen];
            Array.Copy(p.ccPath, r, r.Length);
            return r;
        }

        // Path finding: the first search on a new YXPath builds its grid and routes around a wall with two turns.
        [Fact]
        public void PathFindRoutesAroundAWallWithTwoCorners()
        {
            YXPath p = MapScene(
                "..#..",
                "..#..",
                "..#..",
                ".....").yxpath;
            p.find(0, 0, 0, 4, 0, 2, YXConstants.MOVE_TYPE_NORMAL);
            Assert.Equal(new short[] { 3, 0, 3, 4, 0, 4 }, Path0(p));
        }

        // The depth-first branch (findType 2) steps along row 0 without looking at row -1.
        [Fact]
        public void PathDepthFirstSearchRunsAlongTheTopRow()
        {
            YXPath p = MapScene(
                "...#.",
                ".#...",
                ".....").yxpath;
            p.find(0, 0, 0, 4, 2, 0, YXConstants.MOVE_TYPE_NORMAL);
            Assert.True(p.havaFind);
            short[] path = Path0(p);
            Assert.Equal(new short[] { 0, 4 }, new short[] { path[path.Length - 2], path[path.Length - 1] });
        }

        // An enclosed goal falls back through corners and depth-first search to the free cell nearest to it.
        [Fact]
        public void PathToAnEnclosedGoalEndsAtTheNearestFreeCell()
        {
            YXPath p = MapScene(
                "...#.",
                "...#.",
                "...#.",
                "...#.",
                "...#.").yxpath;
            p.find(2, 0, 2, 4, 0, 2, YXConstants.MOVE_TYPE_NORMAL);
            Assert.Equal(new short[] { 2, 2 }, Path0(p));
        }

        // Planning on the diamond grid starts from the cell under the sprite: at x 96, y 48 (row 1, line 2 of a
        // 10-line map) the route to line 0 of its own row is one straight leg, walked to the left.
        [Fact]
        public void SpriteOnTheDiamondGridPlansFromTheCellUnderIt()
        {
            string row = "..........";
            YXScene scene = MapScene(row, row, row, row, row, row);
            scene.yxpath.ms = new MySprite(scene);
            BrewGameSprite bs = new BrewGameSprite(true);
            bs.yxd = new YXSpriteData(new byte[] { 0 });
            bs.yxd.setActionType(new[] { new byte[4], new byte[4] }, 2, 4, false);
            bs.moveSpType = YXConstants.MOVE_TYPE_5PTO;
            bs.setX(96);
            bs.setY(48);
            bs.sod.cfindState = 0;
            bs.sod.ery = 1;
            bs.sod.elx = 0;
            scene.yxpath.spriteMoveing(bs, false, false);
            Assert.Equal(new short[] { 1, 0 }, bs.sod.ccPath[..bs.sod.ccPathLen]);
            Assert.Equal(YXConstants.DIR_LEFT, bs.moveTodirection);
        }

        // Leaving a level: clearAllSprite disposes the sprites of every list, the linked "other" sprites too.
        [Fact]
        public void ClearAllSpriteDisposesEveryOtherSprite()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            BrewGameSprite.otherSprites.removeAllElements();
            BrewGameSprite[] linked = { new BrewGameSprite(true), new BrewGameSprite(true), new BrewGameSprite(true) };
            foreach (BrewGameSprite s in linked) BrewGameSprite.otherSprites.add(s); // as setLinkSprite(.., true) does
            BrewGameSprite.clearAllSprite();
            Assert.Equal(0, BrewGameSprite.otherSprites.size());
            Assert.All(linked, s => Assert.Null(s.sod));
        }

        // Save and load: legacy progress goes through PlayerPrefs and survives a restart (cache dropped, file read).
        [Fact]
        public void ProgressSavedThroughPlayerPrefsIsLoadedAfterARestart()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            saveData.clearRecord();
            Assert.False(saveData.havaRecord());
            saveData sd = new saveData();
            sd.selectSceneIndex = 3;
            sd.jb = 120;
            sd.save();
            EngineHost.Frame();
            EngineHost.Reset();

            Assert.True(saveData.havaRecord());
            saveData back = new saveData();
            Assert.Equal(3, back.passSceneMax);
            back.load();
            Assert.Equal(120, back.jb);
            Assert.Equal(3, back.getSceneIndex());
        }

        // Save and load: a record file is written under the persistent data path and read back.
        [Fact]
        public void RecordFileWrittenBySaveFileIsReadBack()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            yxpublic.Application_persistentDataPath = Application.persistentDataPath; // as YXCanvas.Awake sets it
            Vector record = new Vector();
            record.addElement(new int[] { 7, -1, 300000 });
            record.addElement("存档");
            record.addElement(new short[][] { new short[] { 1, 2 }, new short[] { 3 } });
            saveData.saveFile(record, "slot1.dat");

            Vector back = saveData.readFile("slot1.dat");
            Assert.Equal(3, back.size());
            Assert.Equal(new int[] { 7, -1, 300000 }, (int[])back.elementAt(0));
            Assert.Equal("存档", back.elementAt(1));
            Assert.Equal(new short[] { 3 }, ((short[][])back.elementAt(2))[1]);
        }

        // Save and load: the time saved on leaving is read on return, and the offline seconds restore energy.
        [Fact]
        public void OfflineTimeSavedInPlayerPrefsRestoresEnergy()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            GDW_PlayerPrefs.energy = 10;
            GDW_PlayerPrefs.maxEnergy = 30;
            GDW_PlayerPrefs.EnergyRestoreDelay = 60;
            GDW_PlayerPrefs.EnergyRestoreValue = 1;
            GDW_PlayerPrefs.save("currentTimeMillis", YXSystem.currentTimeMillis() - 125500);
            GDW_PublicDefine pd = new GameObject("define").AddComponent<GDW_PublicDefine>();
            pd.loadFromPlayerPrefs();
            pd.restoreEnergy();
            Assert.Equal(12, GDW_PlayerPrefs.energy); // two 60 s steps in 125 s
            Assert.Equal(18 * 60f, GDW_PlayerPrefs.EnergyRestoreTime);
        }

        // Triggers: a hero's life loss meets a life condition and its control runs its values (switching on the
        // next trigger); when the battle leaves the scene, the met control answers the exit first.
        [Fact]
        public void HeroLifeLossFiresTheMissionTrigger()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            GameObject next = new GameObject("next");
            next.SetActive(false);
            YXGameTriggerControl nextControl = next.AddComponent<YXGameTriggerControl>();
            GameObject mission = new GameObject("mission");
            YXGameTriggerControl control = mission.AddComponent<YXGameTriggerControl>();
            control.triggerType = YXBaseTrigger.TriggerType.ExitScene;
            GameObject lifeObj = new GameObject("life");
            lifeObj.transform.parent = mission.transform;
            YXTCondition_Life life = lifeObj.AddComponent<YXTCondition_Life>();
            life.RoleType = 1;
            YXTvalue_activeTrigger activate = mission.AddComponent<YXTvalue_activeTrigger>();
            activate.targetTrigger = nextControl;
            activate.activeTargetTrigger = true;
            control.allConditions = new YXBaseTriggerCondition[] { life };
            control.allValues = new YXBaseTriggerValue[] { activate };
            GDW_Sprite hero = new GameObject("hero").AddComponent<GDW_Sprite>();
            hero.type = 1;
            hero.YXOnLifeLose = life.YXOnLifeLose; // as YXChessBoardControl hooks it for RoleType

            Action<object, YXBaseTrigger.TriggerType> exit = (c, t) => { };
            Assert.False(YXTriggerPublicInfo.YXTriggerCall(this, exit, YXBaseTrigger.TriggerType.ExitScene));
            hero.LoseLife(40, false);
            Assert.False(next.activeSelf);
            hero.LoseLife(20, false);
            Assert.Equal(40f, hero.life);
            Assert.True(next.activeSelf);
            Assert.True(YXTriggerPublicInfo.YXTriggerCall(this, exit, YXBaseTrigger.TriggerType.ExitScene));
        }

        // Trigger timer: it calls back once its time is up, and removes itself only when asked to.
        [Fact]
        public void TriggerTimerCallsBackOnceAndStaysUnlessAskedToGo()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            YXTrigger.rootObj = null;
            new GameObject("initGame");
            GameObject effect = new GameObject("effect");
            int fired = 0;
            YXTrigger_Timer keep = YXTrigger_Timer.createTimer(effect, 0.5f, false, t => fired++);
            YXTrigger_Timer.createTimer(effect, 0.5f, true, t => fired++);
            EngineHost.Frames(14);
            Assert.Equal(0, fired);
            EngineHost.Frames(2);
            Assert.Equal(2, fired);
            Assert.Same(keep, effect.GetComponent<YXTrigger_Timer>());
            Assert.Single(effect.GetComponents<YXTrigger_Timer>());
            EngineHost.Frames(20);
            Assert.Equal(2, fired);
        }

        // Drawing: a cut of an image becomes a unit quad whose uvs select exactly the cut (texture y up).
        [Fact]
        public void ImageCutBuildsAQuadWhoseUVsMatchTheCut()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            Image img = Image.createImage(64, 32);
            YXMeshArrayImage cut = new YXMeshArrayImage(img, 16, 8, 32, 16);
            Mesh m = cut.getSelectMesh(0, 0, 0, false);
            Assert.Equal(new[] { new Vector3(0, -1, 0), new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, -1, 0) }, m.vertices);
            Assert.Equal(new[] { new Vector2(0.25f, 0.25f), new Vector2(0.25f, 0.75f), new Vector2(0.75f, 0.75f), new Vector2(0.75f, 0.25f) }, m.uv);
            Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, m.triangles);
            Assert.Equal(new[] { 0, 2, 1, 2, 0, 3 }, cut.getSelectMesh(0, 0, 1, false).triangles); // mirrored: winding reversed
        }

        // Drawing: a colour image takes its alpha from the top byte of its ARGB value, so 0x80 is half transparent.
        [Fact]
        public void ColourImageTakesItsAlphaFromTheTopByte()
        {
            EngineHost.Reset();
            Assert.Equal(new Color(1, 0, 0, 128 / 255f), Image.createColorImage(1, 1, 0x80ff0000L).img.GetPixel(0, 0));
            Assert.Equal(Color.black, Image.createColorImage(1, 1, 0xff000000L).img.GetPixel(0, 0));
        }

        // Drawing: a sprite turned with the screen (MathS.TransformPos) turns about the screen's centre: a point there
        // stays, a point right of it goes above it.
        [Fact]
        public void SpriteTurnedWithTheScreenTurnsAboutItsCentre()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            GameObject init = new GameObject("initGame");
            init.SetActive(false); // its canvas is only the holder of the 2D camera here
            YXCanvas.canvas = init.AddComponent<paintCanvas>();
            YXCanvas.canvas.camera2d = new GameObject("YX2DCamera").AddComponent<Camera>();
            YXCanvas.canvas.camera2d.orthographic = true;
            Vector2 centre = new Vector2(yxpublic.pwidth2(), yxpublic.pheight2()), pos = centre, right = centre + new Vector2(100, 0);
            Vector3 angles = Vector3.zero;
            MathS.TransformPos(ref pos, ref angles, Vector2.zero, new Vector3(0, 0, 90));
            MathS.TransformPos(ref right, ref angles, Vector2.zero, new Vector3(0, 0, 90));
            YXCanvas.canvas = null;
            Assert.True(Vector2.Distance(centre, pos) < 0.01f);
            Assert.True(Vector2.Distance(centre + new Vector2(0, -100), right) < 0.01f);
        }

        // Map shake (SceneData.paint): a started shake moves the map each painted frame, steps on and ends.
        [Fact]
        public void MapShakeStepsOnAndEnds()
        {
            EngineHost.Reset();
            pvs.MathC_shakeMap = -1;
            MathC.doumap(true, ref pvs.MathC_shakeMap);
            YXGraphics g = new YXGraphics();
            Assert.NotEqual(0, MathC.mapShake(g, true, ref pvs.MathC_shakeMap));
            for (int frame = 0; frame < 6 && pvs.MathC_shakeMap != -1; frame++)
            {
                MathC.mapShake(g, false, ref pvs.MathC_shakeMap);
                MathC.mapShake(g, true, ref pvs.MathC_shakeMap);
            }
            Assert.Equal(-1, pvs.MathC_shakeMap);
        }

        // Random numbers off the main thread: a float below n spans up to n, not only below 1.
        [Fact]
        public void OffThreadRandomFloatSpansUpToN()
        {
            float max = 0;
            for (int i = 0; i < 200; i++) max = Math.Max(max, MathC.getrandom(10f, false));
            Assert.InRange(max, 2f, 10f);
        }

        // Camera fit (CameraScreenFit): when the screen's width alone changes to wider than 2:1, the refit restarts and brings
        // the camera's left edge back to its marker within the frame (a fixed 0.01 size step would jump over the 0.02
        // window for good).
        [Fact]
        public void CameraRefitsToAWideScreenWithinAFrame()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            try
            {
                Screen.SetResolution(1000, 1000, false);
                GameObject go = new GameObject("fit");
                go.SetActive(false); // the scene's objects get their inspector values before they wake
                Camera ca = go.AddComponent<Camera>();
                ca.orthographic = true;
                ca.orthographicSize = 5.005f;
                CameraScreenFit fit = go.AddComponent<CameraScreenFit>();
                fit.pwidth = 1000;
                fit.pheight = 1000;
                go.SetActive(true);
                EngineHost.Frame();
                Vector3 marker = go.transform.FindChild("LEFT|TOP").position;

                Screen.SetResolution(4000, 1000, false);
                Thread frame = new Thread(() => EngineHost.Frame()) { IsBackground = true };
                frame.Start();
                Assert.True(frame.Join(10000), "the refit did not end");
                Assert.InRange(ca.ScreenToWorldPoint(new Vector3(0, 1000, 0)).x - marker.x, -0.01f, 0.01f);
            }
            finally { Screen.SetResolution(640, 1136, false); }
        }

        // 2D touch test (Collide2dTest): a click where no collider lies goes by quietly; a click on a collider logs
        // the name of the object hit.
        [Fact]
        public void ClickOnEmptySpotPassesAndClickOnAColliderLogsItsName()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            List<string> lines = new List<string>();
            Action<string> output = EngineHost.Output;
            EngineHost.Output = lines.Add;
            try
            {
                GameObject board = new GameObject("board");
                GameObject eye = new GameObject("YXorbitCamera");
                eye.transform.SetParent(board.transform);
                eye.transform.position = new Vector3(0, 0, -10);
                Camera ca = eye.AddComponent<Camera>();
                ca.orthographic = true;
                ca.orthographicSize = 5;
                new GameObject("piece").AddComponent<BoxCollider2D>();
                board.AddComponent<Collide2dTest>();
                EngineHost.Frame();

                foreach (Vector3 at in new[] { new Vector3(20, 20, 0), new Vector3(320, 568, 0) })
                {
                    Input.SetMousePosition(at);
                    Input.SetMouseButton(0, true);
                    EngineHost.Frame();
                    Input.SetMouseButton(0, false);
                    EngineHost.Frame();
                }
                Assert.Equal(new[] { "piece" }, lines.ToArray());
            }
            finally { EngineHost.Output = output; }
        }

        // Keyboard: Space (the scene's fire key) reads as held while down and as let go once released, as the other
        // keys do.
        [Fact]
        public void SpaceReadsAsLetGoOnceReleased()
        {
            EngineHost.Reset();
            YXCanvas.quitAppIng = false; // as the app starts; an earlier test's teardown of paintCanvas leaves it set
            Action<string> output = EngineHost.Output;
            EngineHost.Output = line => { };
            try
            {
                Scene1.Start(Scene1.FindResources());
                Scene1.Command("frames 5");
                Scene1.Command("click 10 1126"); // "Yes" to the sound prompt
                Scene1.Command("frames 400");    // the opening, then the main menu
                paintCanvas pc = paintCanvas.pcanvas;
                Input.SetKey(KeyCode.Space, true);
                EngineHost.Frame();
                Assert.True(pc.getKeyState(14));
                Input.SetKey(KeyCode.Space, false);
                EngineHost.Frame();
                Assert.False(pc.getKeyState(14));
            }
            finally { EngineHost.Output = output; }
        }

        internal sealed class Inbox : ConnectionListen
        {
            public int type = -1;
            public byte[] data;
            public void run(int type, int length, byte[] data, Client cl) { this.type = type; this.data = data; }
            public void executionInfo(bool isServer, int type, bool isComputer) { }
        }

        // LAN play, standalone mode (the computer is the only client, no sockets): what the server sends to its
        // clients reaches the listener as a frame that reads back as the same record.
        [Fact]
        public void StandaloneServerDeliversARecordToItsComputerClient()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            Inbox inbox = new Inbox();
            CommunicationInterface ci = new CommunicationInterface();
            Server server = new Server(inbox, ci, new ServerData(ci));
            Assert.Equal(0, server.canConnected());
            Client me = new Client(server, null, 0);
            server.clients.add(me);
            Vector record = new Vector();
            record.addElement(new long[] { 42, -1 });
            record.addElement("玩家");
            server.send(7, record);
            Assert.Equal(7, inbox.type);
            Vector back = mvs.getDatas(inbox.data);
            Assert.Equal(new long[] { 42, -1 }, (long[])back.elementAt(0));
            Assert.Equal("玩家", back.elementAt(1));
            Assert.False(me.isClosed(true));
            server.Close();
        }

        // Screen framework: the scene's UI builds the screen named at a position of table 281, once.
        [Fact]
        public void ScreenIsBuiltByNameFromTable281()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            string root = TempRoot();
            Directory.CreateDirectory(Path.Combine(root, "MyBytes"));
            EngineHost.ResourcesPath = root;
            Vector tables = new Vector();
            tables.addElement(new string[] { "UI_gaodianwar_MainMenu", " UI_gaodianwar_Achievement " });
            int[] slots = { 281 }, sortIndex = null, posIndex = null;
            File.WriteAllBytes(Path.Combine(root, "MyBytes", "yxvar.dat.bytes"),
                YXConversion.saveArrayToByteArray(tables, slots, ref sortIndex, ref posIndex));
            mvs.delObject(slots, 1);
            GameObject canvas = new GameObject("canvas");
            canvas.SetActive(false); // the canvas's own boot needs the full tables; screens only register with it
            YXCanvas.canvas = canvas.AddComponent<YXCanvas>();
            Scene scene = new Scene(null);
            scene.sod = new SceneData(scene);
            SceneDataUI_Base ui = (SceneDataUI_Base)scene.sod.sdu.uiInterFace[0];

            Assert.True(ui.createUISP(1));
            YXbaseInterFace screen = scene.sod.sdu.UISP_INDEX[1];
            Assert.IsType<UI_gaodianwar_Achievement>(screen);
            Assert.True(ui.createUISP(1));
            Assert.Same(screen, scene.sod.sdu.UISP_INDEX[1]);
            Assert.False(ui.createUISP(2));
            mvs.delObject(slots, 1);
            YXCanvas.canvas = null;
        }

        // A tile map whose header record is null (the file's 16x16 case) loads with 16x16 tiles sized by its layers, and
        // its cell types are read apart: the wall (-1) blocks, the negative floor type (-2) beside it does not.
        [Fact]
        public void MapWithoutHeaderLoadsWith16PixelTilesAndReadsNegativeCellTypes()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            string root = TempRoot();
            Directory.CreateDirectory(Path.Combine(root, "maps"));
            EngineHost.ResourcesPath = root;
            byte[][][] data = { new[] { new byte[3] }, new[] { new byte[3] }, new[] { new byte[] { 0xff, 0xfe, 0 } } };
            File.WriteAllBytes(Path.Combine(root, "maps", "m.data.bytes"), Concat(new byte[] { 0 }, null, null, null,
                new short[][][] { new[] { new short[3] } }, data, null));
            YXEditMap map = new YXEditMap(0, "Resources/maps/m.data", 160, 160, false, false, 0, false, Vector2.one, null, null,
                new int[][] { new int[0], new int[0], new int[] { -1 } }, false, 0);

            Assert.Equal(new[] { 16, 1, 3, 48, 16 },
                new[] { map.clipWidth, map.mapTotalRow, map.mapTotalLine, map.unlimitedMapWidth, map.unlimitedMapHeight });
            Assert.True(map.isBalkInRL(0, 0, true, -9999, -9999));
            Assert.False(map.isBalkInRL(0, 1, true, -9999, -9999));
            Assert.False(map.isBalkInRL(0, 2, true, -9999, -9999));
        }
    }
}
