using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using quavoza;
using UnityEngine;
using Xunit;

namespace Quavoza.Tests
{
    /// <summary>Effects, sound and the endless road map, driven as the game joins them.</summary>
    public class EffectSoundRoadTests
    {
        static string TempRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "quavoza-esr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            EngineHost.ResourcesPath = root;
            return root;
        }

        static void WriteTables(string root, int[] slots, params object[] values)
        {
            Directory.CreateDirectory(Path.Combine(root, "MyBytes"));
            Vector tables = new Vector();
            foreach (object v in values) tables.addElement(v);
            int[] sortIndex = null, posIndex = null;
            File.WriteAllBytes(Path.Combine(root, "MyBytes", "yxvar.dat.bytes"),
                YXConversion.saveArrayToByteArray(tables, slots, ref sortIndex, ref posIndex));
            mvs.delObject(slots, slots.Length);
        }

        /// <summary>A prefab's template: a child of an inactive holder, so it is instantiated but never runs.</summary>
        static GameObject Prefab(GameObject holder, string path, params Type[] components)
        {
            GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            go.transform.parent = holder.transform;
            foreach (Type t in components) go.AddComponent(t);
            Resources.Add(path, go);
            return go;
        }

        static readonly int[] EffectSlots = { 189, 190, 191, 192, 193, 194, 195, 196, 197, 198, 199, 200, 201, 202, 203, 204, 205, 206 };

        // Effects (YXEffectControl with tables 189-206; YXEffectOnDestroy): an effect asked for by id is built from its
        // prefab and shown on a quad through its own camera; a looping one replays after its lifetime; a one-shot
        // whose life its child's YXEffectOnDestroy keeps ends with that child, quad and all.
        [Fact]
        public void EffectAskedForByIdIsBuiltRepeatsAndEndsAfterItsLifetime()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            YXCanvas.quitAppIng = false; // as the app starts; an earlier test's teardown of paintCanvas leaves it set
            string root = TempRoot();
            WriteTables(root, EffectSlots, // row 0: id 18, looping, 0.45 s (195); row 1: id 19, one-shot, life kept by child 0 (204)
                new[] { "prefab/Effect/glow.prefab", "prefab/Effect/fire.prefab" }, new[] { "YX2DGUI", "YX2DGUI" },
                new int[2], new int[2][], new[] { true, false }, new[] { false, true }, new[] { 450, 0 }, new int[2],
                new[] { 1, 1 }, new[] { new[] { 64, 64 }, new[] { 64, 64 } }, new[] { 5000, 5000 }, new[] { 1000, 1000 },
                new[] { new int[3], new int[3] }, new[] { 1000, 1000 }, new int[2], new[] { -1, 0 }, new[] { 18, 19 }, new[] { 3, 4 });
            GameObject assets = new GameObject("assets");
            assets.SetActive(false);
            Prefab(assets, "prefab/Effect/glow");
            GameObject fire = Prefab(assets, "prefab/Effect/fire");
            GameObject spark = new GameObject("spark", typeof(YXEffectOnDestroy));
            spark.transform.parent = fire.transform;
            spark.GetComponent<YXEffectOnDestroy>().destroyTime = 0.45f;
            Prefab(assets, "prefab/base/EffectCamera", typeof(Camera));
            Prefab(assets, "prefab/base/YXBaseQuad", typeof(MeshFilter), typeof(MeshRenderer));

            GameObject glowQuad = YXEffectControl.createEffectFromData(null, 18);
            Transform glowRoot = YXEffectControl.TempletEffectRoot.transform.GetChild(0);
            Assert.Equal(3, glowRoot.GetComponent<YXEffectTypeID>().id);
            YXEffectControl glow = glowRoot.GetComponent<YXEffectControl>();
            Assert.Same(glowRoot.Find("EffectCamera").GetComponent<Camera>().targetTexture, glowQuad.GetComponent<MeshRenderer>().material.mainTexture);
            GameObject first = glow.activeEffectGameObject;
            Assert.Equal("glow(Clone)", first.name);
            EngineHost.Frames(16);
            Assert.True(first == null);
            Assert.NotNull(glow.activeEffectGameObject);
            Assert.Same(glow.activeEffectGameObject, glowQuad.GetComponent<YXEffectActiveControl>().activeEffectGameObject);

            GameObject fireQuad = YXEffectControl.createEffectFromData(null, 19);
            YXEffectControl shot = YXEffectControl.TempletEffectRoot.transform.GetChild(1).GetComponent<YXEffectControl>();
            GameObject played = shot.activeEffectGameObject;
            EngineHost.Frames(14);
            Assert.False(played == null || fireQuad == null);
            EngineHost.Frames(3);
            Assert.True(played == null && fireQuad == null);
            Assert.Empty(shot.effects);
            Assert.False(glowQuad == null);
            mvs.delObject(EffectSlots, EffectSlots.Length);
        }

        // Looping effects that replay themselves: YXEffectControlOld under a scaled parent keeps its size on every
        // replay; a looping YXParabolaOrbit stays visible for its later jumps; stopping a YXITweenPathLerp slide stops
        // only its own tween, not another object's.
        [Fact]
        public void ReplayedEffectsKeepTheirSizeAndLookAndStoppingASlideLeavesOtherTweens()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            GameObject layer = new GameObject("layer");
            layer.transform.localScale = new Vector3(2, 2, 2);
            GameObject glow = new GameObject("glow");
            glow.transform.SetParent(layer.transform, false);
            glow.AddComponent<YXEffectControlOld>().maxLifeTime = 0.2f;
            EngineHost.Frames(30); // four replays
            Transform current = layer.transform.Find("glow");
            Assert.True(current.gameObject != glow);
            Assert.Equal(Vector3.one, current.localScale);

            GameObject coin = new GameObject("coin");
            SpriteRenderer sprite = coin.AddComponent<SpriteRenderer>();
            YXParabolaOrbit arc = coin.AddComponent<YXParabolaOrbit>();
            arc.worldTargetPosition = new Vector3(4, 0, 0);
            arc.MaxTime = 0.4f;
            arc.delayTime = 0.2f;
            arc.start = true;
            EngineHost.Frames(24); // the first jump and the wait
            EngineHost.Frames(6);  // the second jump under way
            Assert.True(coin.transform.position.y > 0.05f);
            Assert.Equal(1f, sprite.color.a);

            GameObject pathObj = new GameObject("path");
            iTweenPath path = pathObj.AddComponent<iTweenPath>();
            path.nodes = new List<Vector3> { Vector3.zero, new Vector3(4, 0, 0) };
            GameObject car = new GameObject("car");
            YXITweenPathLerp lerp = car.AddComponent<YXITweenPathLerp>();
            lerp.yxorbitPath = path;
            lerp.allTime = 1;
            lerp.start = true;
            GameObject flag = new GameObject("flag");
            iTween.MoveTo(flag, iTween.Hash("position", new Vector3(0, 3, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
            EngineHost.Frames(5);
            lerp.start = false;
            EngineHost.Frames(20);
            Assert.Equal(new Vector3(0, 3, 0), flag.transform.position);
            Assert.True(lerp.percentage < 0.5f);
        }

        /// <summary>A short silent WAV (PCM, mono, 8 kHz, 0.1 s).</summary>
        /// <summary>A tenth of a second of silence, 8 kHz mono 16-bit, at sounds/name.</summary>
        internal static void SilentWav(string root, string name)
        {
            Directory.CreateDirectory(Path.Combine(root, "sounds"));
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int samples = 800;
            w.Write("RIFF".ToCharArray()); w.Write(36 + samples * 2); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(samples * 2); w.Write(new byte[samples * 2]);
            File.WriteAllBytes(Path.Combine(root, "sounds", name), ms.ToArray());
        }

        static readonly int[] SoundSlots = { 276, 278, 279 };

        // Sound (YXSoundResources, YXbaseUIInterFace.playAudio/openMusic with slots 276, 278, 279; YXSoundControl): the
        // button sound asked for by its slot is found by name and put on the start object's source; the music slot
        // goes to the canvas's looping source, which openMusic stops and starts; YXSoundControl plays on its own object and removes it after the clip.
        [Fact]
        public void ButtonSoundPlaysByNameAndMusicOpensAndCloses()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            string root = TempRoot();
            WriteTables(root, SoundSlots, new[] { "BMG_MainMenu", "", "", " click " }, new[] { true, false, false, false },
                new[] { 60, 0, 0, 80 });
            SilentWav(root, "click.wav");
            SilentWav(root, "BMG_MainMenu.wav");
            GameObject init = new GameObject("initGame");
            init.SetActive(false); // its Awake runs the whole start
            YXInitGame.instance = init.AddComponent<YXInitGame>(); // as its Awake sets it
            new GameObject("Canvas", typeof(Canvas));
            new GameObject("sounds").AddComponent<YXSoundResources>();
            yxpublic.canuseSound = true;

            AudioSource button = YXbaseUIInterFace.playAudio(3, null);
            Assert.Same(init.GetComponent<AudioSource>(), button);
            Assert.Equal("click", button.clip.name);
            Assert.False(button.loop);
            Assert.Equal(0.8f, button.volume);
            Assert.True(button.isPlaying);

            AudioSource music = YXbaseUIInterFace.playAudio(0, null);
            Assert.Same(paintCanvas.getCanvasTransform(0, 0).GetComponent<AudioSource>(), music);
            Assert.Equal("BMG_MainMenu", music.clip.name);
            Assert.True(music.loop && music.isPlaying);
            YXbaseUIInterFace.openMusic(false);
            Assert.False(music.isPlaying || yxpublic.canuseSound);
            YXbaseUIInterFace.openMusic(true);
            Assert.True(music.isPlaying && yxpublic.canuseSound);

            YXSoundControl control = new GameObject("chess").AddComponent<YXSoundControl>(); // as the board's piece does
            control.soundClipIndex = YXSoundResources.SoundClips.click;
            control.startPlay = true;
            EngineHost.Frame();
            Assert.Same(button.clip, control.soundObj.GetComponent<AudioSource>().clip);
            GameObject played = control.soundObj;
            EngineHost.Frames(5);
            Assert.True(played == null); // removed once its clip (0.1 s) has played
            mvs.delObject(SoundSlots, SoundSlots.Length);
        }

        static void BlankPng(string root, string name)
        {
            Directory.CreateDirectory(Path.Combine(root, "MyTextures"));
            File.WriteAllBytes(Path.Combine(root, "MyTextures", name), new Texture2D(64, 32).EncodeToPNG());
        }

        static readonly FieldInfo selected = typeof(YXAutoMap).GetField("selectRoad", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>A road map over blank tiles with a fixed random seed, and the road it starts on.</summary>
        static YXAutoMap RoadMap(out MapRoad road)
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            string root = TempRoot();
            BlankPng(root, "cut1a.png");
            BlankPng(root, "cut4a.png");
            UnityEngine.Random.InitState(7);
            YXAutoMap map = new YXAutoMap();
            road = (MapRoad)selected.GetValue(map);
            return map;
        }

        // Endless road map (YXAutoMap, MapRoad, MapNode): the map lays a road of tiles a step apart with a fork at
        // node 10 whose branch leaves in a new direction; the player moves a node each 100 ms, takes one road at the
        // fork, and the road left behind is dropped once out of view.
        [Fact]
        public void RoadMapLaysItsRoadWithAForkAndMovesAlongIt()
        {
            YXAutoMap map = RoadMap(out MapRoad road);
            YXGraphics g = new YXGraphics();
            map.run();
            map.run();
            map.paint(g);

            Assert.Equal(20, road.endNode.index);
            for (MapNode a = road.startNode; a.next != null; a = a.next)
                Assert.Equal(new Vector2(32, 10), new Vector2(Math.Abs(a.next.pos.x - a.pos.x), Math.Abs(a.next.pos.y - a.pos.y)));
            MapNode fork = road.getNode(10);
            Assert.Single(fork.other, n => n != null);
            int way = Array.FindIndex(fork.other, n => n != null);
            MapRoad branch = fork.other[way].road;
            Assert.NotEqual(YXAutoMap.negativeDirection(fork.direction), way);
            Assert.NotEqual(fork.next.direction, way);
            Assert.Equal(fork.pos, branch.startNode.pos);
            Assert.Equal(way, branch.startNode.next.direction);
            Assert.Equal(30, branch.endNode.index);

            for (int i = 0; i < 22; i++)
            {
                System.Threading.Thread.Sleep(101);
                map.autoMove();
                map.run();
                map.paint(g);
            }
            MapRoad now = (MapRoad)selected.GetValue(map);
            MapRoad left = now == road ? branch : road;
            Assert.Equal(21, now.curNode.index);
            Assert.Equal(new Vector2(now.curNode.pos.x - map.pw / 2, now.curNode.pos.y - map.ph / 2), new Vector2(map.viewX, map.viewY));
            Assert.True(left.candel);
            Assert.Null(left.startNode);
        }

        // Endless road map: when the player passes the last fork of the schedule (node 150), the schedule moves on to
        // 190, 240, 290 and the fork at 150 keeps the one branch it was given; no second set of branches is laid there.
        [Fact]
        public void RoadMapForksOnceAtTheLastScheduledNode()
        {
            YXAutoMap map = RoadMap(out MapRoad road);
            var roads = (System.Collections.Generic.List<MapRoad>)typeof(YXAutoMap).GetField("roads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
            while (road.curNode.index < 152)
            {
                map.run();
                road.moveToNext(); // the player keeps to the main road
            }
            map.run();

            MapNode fork = road.getNode(150);
            Assert.Single(fork.other, n => n != null);
            Assert.Single(roads, r => r != road && r.startNode != null && r.startNode.index == 150);
        }
    }
}
