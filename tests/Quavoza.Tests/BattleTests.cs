using System;
using System.Collections.Generic;
using System.IO;
using quavoza;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Quavoza.Tests
{
    /// <summary>The chess-board battle, entered as the game enters it: screen 9 of table 281 is the battle's HUD,
    /// which loads the fight scene named in slot 229 with its board.</summary>
    public class BattleTests
    {
        // The mission's board, [row][column] (slot 264): the bottom row spawns first.
        static readonly int[][] Layout =
        {
            new[] { 2, 3, 4, 5 },
            new[] { 3, 4, 5, 2 },
            new[] { 1, 2, 3, 4 },
            new[] { 1, 1, 5, 2 },
        };

        /// <summary>Slots the battle reads, in their plainest form: one mission (index 0), one wave of one enemy of
        /// role type 6; role rows 0-4 are the heroes 1-5, row 5 the enemy.</summary>
        static Vector Tables(out int[] slots)
        {
            Vector v = MakeData.Tables(out int[] start);
            List<int> s = new List<int>(start);
            void Add(int slot, object table) { s.Add(slot); v.addElement(table); }
            int[][] Rows(int value) { int[][] r = new int[6][]; for (int i = 0; i < 6; i++) r[i] = new[] { value }; return r; }
            string[] screens = new string[26];
            for (int i = 0; i < screens.Length; i++) screens[i] = "";
            screens[9] = "UI_gaodianwar_GamePlay";
            screens[14] = "UI_gaodianwar_LeveFailure";
            screens[15] = "UI_gaodianwar_LeveWin";
            Add(281, screens);
            Add(229, new[] { "gaodianwar/scene/fight1.prefab" });            // the mission's fight scene
            Add(223, new[] { new[] { new[] { 6 } } });                       // waves of enemy role types
            Add(273, new[] { new[] { new[] { 1 } } });                       // their levels
            Add(224, new[] { 0 });                                           // density: no repeat of the column's type
            Add(227, new[] { new[] { 0, 1 } });                              // gold boxes: none
            Add(264, new[] { Layout });
            Add(271, new[] { 10 });                                          // rage per star (of 1000)
            Add(282, new[] { 0 });                                           // rage at the start
            Add(283, new[] { 1000 });                                        // full rage turns a hero's attack into a group attack
            Add(230, new[] { 1, 2, 3, 4, 5, 6 });                            // role types
            Add(243, new[] { "hero1", "hero2", "hero3", "hero4", "hero5", "enemy6" });
            Add(269, new int[6][]);                                          // no variants
            Add(249, new bool[6]);                                           // no boss
            Add(232, Rows(100)); Add(233, Rows(0));                         // attack
            Add(234, Rows(0)); Add(235, Rows(0));                           // defend
            int[][] life = Rows(300);
            life[5][0] = 800;                                                // the enemy outlives one round of the heroes
            Add(236, life); Add(237, Rows(0));                              // life
            Add(238, Rows(0)); Add(239, Rows(0));                           // critical
            Add(240, Rows(0)); Add(241, Rows(0));                           // dodge
            Add(245, new int[6]);                                            // skill type
            Add(246, Rows(0));                                               // skill specials
            Add(247, new int[6]);                                            // skill attack amend
            Add(248, Rows(1));                                               // group attack targets
            Add(250, new[] { 1 });                                           // skill rounds
            slots = s.ToArray();
            return v;
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = Vector3.zero;
            return go;
        }

        static Sprite Square() => Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100f);

        /// <summary>Stand-ins for the engine assets the battle loads (prefabs), with the few objects and components
        /// that the code looks up.</summary>
        static void Prefabs()
        {
            GameObject assets = new GameObject("assets"); // kept out of play: its children are the assets
            assets.SetActive(false);
            GameObject Template(string path, string name)
            {
                GameObject go = Child(assets, name);
                Resources.Add(path, go);
                return go;
            }
            // the HUD's frame: one rage slider per hero
            GameObject frame = Template("gaodianwar/UI/UI_gaodianwar_GamePlay", "UI_gaodianwar_GamePlay");
            frame.AddComponent<RectTransform>();
            for (int i = 0; i < 5; i++)
            {
                GameObject a = Child(frame, "anger" + i);
                a.AddComponent<RectTransform>();
                a.AddComponent<Slider>();
                a.AddComponent<Animator>();
                a.transform.localPosition = new Vector3(-2 + i, -4, 0); // in the UI camera's view
            }
            // the fight scene: the board with its two align markers, the roles' places
            GameObject fight = Template("gaodianwar/scene/fight1", "fight1");
            GameObject boardObj = Child(fight, "board");
            GameObject chess = Child(boardObj, "chess");
            foreach (string n in new[] { "chessbirth", "balks", "chessArray" }) Child(chess, n);
            GameObject lt = Child(chess, "LT"), rb = Child(chess, "RB");
            lt.transform.position = new Vector3(-1.5f, 1.5f, 0);
            rb.transform.position = new Vector3(1.5f, -1.5f, 0);
            foreach (GameObject m in new[] { lt, rb }) m.AddComponent<SpriteRenderer>().sprite = Square();
            YXSetChessPos ltPos = lt.AddComponent<YXSetChessPos>(), rbPos = rb.AddComponent<YXSetChessPos>();
            ltPos.LTObject = lt.transform;
            rbPos.LTObject = lt.transform;
            YXChessBoardControl board = boardObj.AddComponent<YXChessBoardControl>();
            board.LeftTopAlignPos = ltPos;
            board.RightBottomPos = rbPos;
            GameObject roles = Child(Child(Child(boardObj, "scene1"), "scene1"), "roles");
            GameObject heros = Child(roles, "heros"), enemys = Child(roles, "enemys"), attack = Child(roles, "attack");
            for (int i = 0; i < 5; i++) Child(heros, "h" + i).transform.position = new Vector3(-4, 4 - i, 0);
            Child(enemys, "e0").transform.position = new Vector3(4, 3, 0);
            Child(attack, "a0").transform.position = new Vector3(0, 3, 0);
            // the pieces: the board reads the root's sprite bounds and plays the actions of sp/sp
            for (int t = 1; t <= 5; t++)
            {
                GameObject piece = Template("gaodianwar/scene/data/prefab/chessman/chessman" + t, "chessman" + t);
                piece.AddComponent<SpriteRenderer>().sprite = Square();
                GameObject sp = Child(Child(piece, "sp"), "sp");
                sp.AddComponent<SpriteRenderer>();
                sp.AddComponent<Animator>();
                sp.AddComponent<YXUnity2dSpriteControl>().cycle = false;
            }
            Template("gaodianwar/Effect/chessEffect1", "chessEffect1");
            Template("gaodianwar/Effect/piuy/prefab/YB/zhandoukaishi", "zhandoukaishi").AddComponent<RectTransform>();
            // the roles: an animator whose controller has the states GDW_Sprite plays
            RuntimeAnimatorController states = new RuntimeAnimatorController();
            List<AnimationClip> clips = new List<AnimationClip>();
            foreach (string n in Enum.GetNames(typeof(GDW_Sprite.SpriteState))) clips.Add(new AnimationClip { name = n, length = 0.5f });
            states.animationClips = clips.ToArray();
            foreach (string n in new[] { "hero1", "hero2", "hero3", "hero4", "hero5", "enemy6" })
            {
                GameObject role = Template("gaodianwar/Sprite/data/prefab/" + n, n);
                role.AddComponent<Animator>().runtimeAnimatorController = new AnimatorOverrideController { runtimeAnimatorController = states };
                role.AddComponent<YXAnimator>();
                Child(role, "number");
            }
            GameObject zi = Template("gaodianwar/Effect/piuy/prefab/UI/zi", "zi");
            YXResource res = zi.AddComponent<YXResource>();
            for (int i = 0; i < 4; i++) // where each kind of number (miss, critical, heal, hit) shows, and its digits
            {
                res.alignObject.Add(Child(zi, "a" + i));
                res.allTextures.Add(new Texture2D(8, 8));
            }
            zi.AddComponent<YXAnimator>();
            GameObject number = Template("gaodianwar/item/YXNumber1", "YXNumber1");
            number.AddComponent<RectTransform>();
            YXNewUIImageNumber digits = number.AddComponent<YXNewUIImageNumber>();
            digits.uvRect = new[] { 0f, 0f, 1f, 0.1f }; // a strip of ten digits
            digits.imgCutCount = 10;
            GameObject digit = Child(number, "0");
            digit.AddComponent<RectTransform>();
            digit.AddComponent<RawImage>();
        }

        /// <summary>The game started as play/ starts it, with the battle's slots and assets, standing in a scene
        /// (a level's Scene with its SceneData), at the battle's screen.</summary>
        Scene EnterBattle()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            UnityEngine.Random.InitState(7);
            YXCanvas.quitAppIng = false; // as the app starts; an earlier test's teardown of paintCanvas leaves it set
            string root = Path.Combine(Path.GetTempPath(), "quavoza-battle-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "MyBytes"));
            Directory.CreateDirectory(Path.Combine(root, "MyTextures"));
            File.Copy(Path.Combine(Scene1.FindResources(), "MyTextures", "ui.png"), Path.Combine(root, "MyTextures", "ui.png"));
            Directory.CreateDirectory(Path.Combine(root, "sounds"));
            EffectSoundRoadTests.SilentWav(root, "click.wav"); // a cleared piece's sound
            Vector tables = Tables(out int[] slots);
            int[] sortIndex = null, posIndex = null;
            File.WriteAllBytes(Path.Combine(root, "MyBytes", "yxvar.dat.bytes"), YXConversion.saveArrayToByteArray(tables, slots, ref sortIndex, ref posIndex));
            mvs.delObject(slots, slots.Length);
            Prefabs();
            Scene1.Start(root);
            MathC.getCamera("SceneCamera2D").orthographic = true; // the battle's scene camera is a 2D one
            new GameObject("sound").AddComponent<YXSoundResources>(); // the scene's sound list (its clips are not here)

            GDW_PlayerPrefs.init();
            GDW_PlayerPrefs.gameType = 0;
            GDW_PlayerPrefs.sceneIndex = 0;
            GDW_PlayerPrefs.newGuidIndex = 6; // past the new-player guide
            paintCanvas pc = paintCanvas.pcanvas;
            Scene scene = new Scene(pc);
            scene.sod = new SceneData(scene);
            pc.scene = scene; // a level in play: paintCanvas runs the scene's frame (and its screen's Update)
            pc.menu.state = 2;
            pc.loadIndex[0] = -1;
            scene.sod.sdu.setUiTo(yxvar._UISP_gaodianwar_GamePlay, 2, false, true, null, false);
            return scene;
        }

        static YXChessBoardControl Board(Scene scene) => ((UI_gaodianwar_GamePlay)scene.sod.sdu.UISP_INDEX[9]).fightScene.GetComponentInChildren<YXChessBoardControl>();

        static Vector3 Cell(YXChessBoardControl board, int row, int line) =>
            board.LeftTopAlignPos.center + new Vector3(line * board.LeftTopAlignPos.size.x, -row * board.LeftTopAlignPos.size.y, 0);

        /// <summary>Runs frames with the pieces placed where they would fall: each column's pieces rest from the
        /// bottom row up (the stand-in moves no bodies).</summary>
        static void Run(YXChessBoardControl board, int frames)
        {
            for (int f = 0; f < frames; f++)
            {
                EngineHost.Frame();
                if (board == null || board.chessManArray == null) continue;
                int rows = board.chessManArray.Length;
                List<YXChessState> pieces = new List<YXChessState>(board.GetComponentsInChildren<YXChessState>());
                for (int line = 0; line < board.chessManArray[0].Length; line++)
                {
                    List<YXChessState> column = pieces.FindAll(p => p.line == line && p.canUpdata && p.GetComponent<Rigidbody2D>() != null);
                    column.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
                    for (int k = 0; k < column.Count; k++) column[k].transform.position = Cell(board, rows - 1 - k, line);
                }
            }
        }

        /// <summary>A finger pressed and lifted on the board's cell.</summary>
        static void Tap(YXChessBoardControl board, int row, int line)
        {
            Vector3 screen = board.sceneCamera.WorldToScreenPoint(Cell(board, row, line));
            foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
            {
                Input.SetTouches(new Touch { position = screen, phase = phase });
                Run(board, 1);
            }
            Input.SetTouches();
        }

        static int RoleCameras() => Array.FindAll(UnityEngine.Object.FindObjectsOfType<Camera>(), c => c.name == "roleCamera").Length;

        // Battle result -> screen: the board ends a battle with a result code (2 lost, 3 the guide's end), which the
        // battle's screen turns into the screen to load: the failure screen (14) or, the guide's battle being won,
        // the win screen (15).
        [Fact]
        public void BattleResultOpensItsResultScreen()
        {
            foreach ((int code, int screen) in new[] { (2, yxvar._UISP_gaodianwar_LeveFailure), (3, yxvar._UISP_gaodianwar_LeveWin) })
            {
                Scene scene = EnterBattle();
                YXChessBoardControl board = Board(scene);
                Run(board, 10);
                board.setUIToWinOrFail(code);
                Run(board, 5);
                Assert.Equal(screen, scene.sod.sdu.yxloadUI.uiIndex); // the screen the loading overlay heads for
            }
        }

        // Battle cameras: the board builds one set of role cameras, and leaving the battle removes them.
        [Fact]
        public void BattleBuildsOneSetOfRoleCamerasAndLeavesNone()
        {
            Scene scene = EnterBattle();
            Run(Board(scene), 10);
            Assert.Equal(1, RoleCameras());
            scene.sod.sdu.setUiTo(yxvar._UISP_gaodianwar_LeveFailure, 2, false, true, null, false);
            EngineHost.Frames(5);
            Assert.Equal(0, RoleCameras());
        }

        /// <summary>Taps one piece of a side-by-side pair on the board, then lets its removal play out.</summary>
        static void TapAPair(YXChessBoardControl board)
        {
            List<YXChessState> pieces = new List<YXChessState>(board.GetComponentsInChildren<YXChessState>());
            YXChessState pair = pieces.Find(a => a.canUpdata && a.row >= 0 && pieces.Exists(b => b != a && b.canUpdata && b.type == a.type
                && Math.Abs(a.row - b.row) + Math.Abs(a.line - b.line) == 1));
            Tap(board, pair.row, pair.line);
            Run(board, 45);
        }

        // Chess-board battle: a tap on a group of same pieces removes them and adds their stars and rage; after the
        // turn's steps the heroes and then the enemy act; winning the last wave opens the win screen (15).
        [Fact]
        public void BattleTapsFightsInTurnsAndAWinOpensTheWinScreen()
        {
            Scene scene = EnterBattle();
            YXChessBoardControl board = Board(scene);
            UI_gaodianwar_GamePlay play = board.uiplay;
            GDW_Sprite enemy = board.enemySprites[0];
            Run(board, 120); // the start effect, then taps are taken
            Tap(board, 3, 0); // the bottom-left 1 with the 1s at its right and above it
            Run(board, 75);   // its preview, then the pieces fly to the rage sliders
            Assert.Equal(3, board.oneTimesKillStarCount[0]); // removed in the one tap
            Assert.Equal(3, board.starTypeCount[0]);
            Assert.Equal(0.03f, play.angerSlider[0].value, 3);
            Assert.Equal(1, play.playCount);

            for (int i = 1; i < play.maxPlayCount; i++) TapAPair(board);
            int enemyHit = -1, heroHit = -1;
            for (int f = 0; f < 900 && play.playCount > 0; f++)
            {
                Run(board, 1);
                if (enemyHit < 0 && enemy.life < enemy.maxLife) enemyHit = f;
                if (heroHit < 0 && board.heroSprites.Exists(h => h.life < h.maxLife)) heroHit = f;
            }
            Assert.InRange(enemyHit, 0, heroHit - 1); // the heroes act first, then the enemy
            Assert.Equal(0, play.playCount);          // a new turn

            for (int round = 0; round < 5 && !enemy.isDead(); round++)
            {
                for (int i = 0; i < play.maxPlayCount; i++) TapAPair(board);
                for (int f = 0; f < 900 && play.playCount > 0 && !enemy.isDead(); f++) Run(board, 1);
            }
            Assert.True(enemy.isDead());
            for (int f = 0; f < 300 && scene.sod.sdu.yxloadUI.uiIndex == 0; f++) Run(board, 1);
            Assert.Equal(yxvar._UISP_gaodianwar_LeveWin, scene.sod.sdu.yxloadUI.uiIndex);
        }

        // Battle map: a fight scene centred on the origin (its centre anchor at x 0, the left-top one at -6) is cut a
        // second after it starts into clipMapCout (3) slices, so a wave is placed one slice (2) away.
        [Fact]
        public void FightMapCentredOnTheOriginIsCutIntoItsSlices()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            GameObject map = new GameObject("fightScene");
            map.SetActive(false); // the scene's objects get their inspector values before they wake
            YXSceneAttribute attr = map.AddComponent<YXSceneAttribute>();
            attr.sceneBoundBoxCollider2D = map.AddComponent<BoxCollider2D>();
            foreach (string layer in new[] { "sky", "ground" }) Child(Child(map, layer), "tile0");
            GameObject anchors = Child(map, "yxanchors");
            foreach (string n in new[] { "centerAnchor", "leftTopAnchor", "rightBottomAnchor", "curAnchor" }) Child(anchors, n);
            anchors.transform.FindChild("leftTopAnchor").position = new Vector3(-6, 4, 0);
            anchors.transform.FindChild("rightBottomAnchor").position = new Vector3(6, -4, 0);
            YXMoveFightMap fightMap = map.AddComponent<YXMoveFightMap>();
            map.SetActive(true);
            EngineHost.Frames(40);
            Assert.Equal(2f, fightMap.getOffX(), 3);
        }

        // Sprite frames: a 2D sprite whose data is of the format before version 2000 (ten attributes a frame, no
        // image index) plays its two-frame action through, and every update after it, without throwing.
        [Fact]
        public void SpriteOfOldDataFormatPlaysItsActionThrough()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            MemoryStream data = new MemoryStream();
            data.WriteByte(0); // not packed
            // no version (so no image index), no frames, no free rects; one action of two frames, each of 9
            // attributes shown 0 ms and cut into nothing; the file ends before the collision rects
            short[] shorts = { 0, 0, 0, 1, 1, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            foreach (short v in shorts) { data.WriteByte((byte)(v >> 8)); data.WriteByte((byte)v); }
            GameObject sprite = new GameObject("sprite");
            sprite.SetActive(false);
            foreach (string n in new[] { "f0", "f1" }) Child(sprite, n);
            YXUnity2dSpriteControl control = sprite.AddComponent<YXUnity2dSpriteControl>();
            control.yxd = new YXSpriteData(data.ToArray());
            control.cycle = false;
            Assert.Equal(10, control.yxd.allActionFrameAttributes[0][1].Length);
            sprite.SetActive(true);
            EngineHost.Frames(5);
            Assert.Equal(1, control.getActionFrame());
        }

        /// <summary>A level that only notes the sprites it is asked to paint, in order.</summary>
        class PaintOrderScene : YXScene
        {
            public readonly List<BrewGameSprite> painted = new List<BrewGameSprite>();
            public override void paintSprite(YXGraphics g, BrewGameSprite ms1) => painted.Add(ms1);
        }

        // Sprites' paint order: the sprites are sorted by Y each frame (one kept on top, attribute 7 = 1, sorts last);
        // when a sprite dies after the sort, the others are still painted, each once, in that order.
        [Fact]
        public void SpriteDyingAfterTheSortLeavesTheOthersPaintedInOrder()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            BrewGameSprite.allSprites.removeAllElements();
            int runIndex = YXCanvas.isRunIndex;
            try
            {
                PaintOrderScene scene = new PaintOrderScene();
                MySprite ms = new MySprite(scene);
                BrewGameSprite top = new BrewGameSprite(true), a = new BrewGameSprite(true), dying = new BrewGameSprite(true);
                foreach (BrewGameSprite s in new[] { top, a, dying })
                {
                    s.life = 10;
                    BrewGameSprite.allSprites.addElement(s);
                }
                top.sod.attribute[7] = 1;
                dying.sod.attribute[0] = 2; // dead: cleared in this frame's run, after the sort
                YXCanvas.isRunIndex = 1;    // the frame's run step
                ms.runSprites(-1);
                ms.paintSprites(null);
                Assert.Equal(new[] { a, top }, scene.painted);
            }
            finally
            {
                YXCanvas.isRunIndex = runIndex;
                BrewGameSprite.allSprites.removeAllElements();
            }
        }

        // Menu after a level: the game's one level (slot 55) ends; its result is saved and, confirmed, leads back to
        // the main menu, as past the last level there is no next one.
        [Fact]
        public void LastLevelEndedLeadsBackToTheMainMenu()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            YXCanvas.quitAppIng = false; // as the app starts; an earlier test's teardown of paintCanvas leaves it set
            Scene1.Start(Scene1.FindResources());
            EngineHost.Frames(5);
            paintCanvas pc = paintCanvas.pcanvas;
            Scene scene = new Scene(pc);
            scene.sod = new SceneData(scene);
            pc.scene = scene;
            pc.sda.selectSceneIndex = 0;
            scene.iswin = 2;              // the level is over
            scene.showWinOrOver = true;
            pc.menu.gameOverSaveAndGoNext(true);  // the result's save, each frame it shows
            pc.menu.gameOverSaveAndGoNext(false); // confirmed
            Assert.Equal(paintCanvas.pcType_SceneToMenu, pc.type);
        }
    }
}
