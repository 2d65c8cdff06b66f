using System;
using System.Collections.Generic;
using System.IO;
using quavoza;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Quavoza.Tests
{
    /// <summary>Jobs that wait for the engine's own messages and state (animator states, the render step, canvas size):
    /// the battle game's screens, their loading overlay, the splash, and the heroes' animators.</summary>
    public class EngineJobTests
    {
        /// <summary>A prefab the engine would load: a template under an inactive holder, so it wakes only when
        /// instantiated.</summary>
        static GameObject Prefab(string path, params string[] children)
        {
            GameObject holder = GameObject.Find("prefabs") ?? new GameObject("prefabs");
            holder.SetActive(false);
            GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            root.AddComponent<RectTransform>();
            root.transform.SetParent(holder.transform);
            foreach (string child in children)
            {
                Transform parent = root.transform;
                foreach (string part in child.Split('/'))
                {
                    Transform t = parent.FindChild(part);
                    if (t == null)
                    {
                        t = new GameObject(part).AddComponent<RectTransform>();
                        t.SetParent(parent);
                    }
                    parent = t;
                }
            }
            Resources.Add(path, root);
            return root;
        }

        /// <summary>The first scene (play/), then the battle game's UI scene on it, as a loaded level has it: tables
        /// 281 (screens by position, `names`) and 276/278/279 (button sound 3) written by the game's writer, the
        /// loading and notice prefabs with GDW_PublicDefine, and the screens' frames.</summary>
        static SceneDataUI Screens(params string[] names)
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            YXCanvas.quitAppIng = false; // as the app starts; an earlier test's teardown of paintCanvas leaves it set
            Scene1.Start(Scene1.FindResources());
            string root = Path.Combine(Path.GetTempPath(), "quavoza-screens-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "MyBytes"));
            Vector tables = new Vector();
            tables.addElement(names);
            tables.addElement(new string[] { "", "", "", "click" });
            tables.addElement(new bool[] { false, false, false, false });
            tables.addElement(new int[] { 100, 100, 100, 100 });
            int[] slots = { 281, 276, 278, 279 }, sortIndex = null, posIndex = null;
            File.WriteAllBytes(Path.Combine(root, "MyBytes", "yxvar.dat.bytes"), YXConversion.saveArrayToByteArray(tables, slots, ref sortIndex, ref posIndex));
            EngineHost.ResourcesPath = root;
            mvs.delObject(slots, slots.Length);

            Resources.Add("yxMeshMaterial/UGUIMaterial/yxBlackAlpha/yxBlackAlpha", new Material(Shader.Find("UI/Default")));
            GameObject loading = Prefab("gaodianwar/UI/UI_gaodianwar_Loading", "Mask", "ScreenImg", "Image");
            loading.transform.FindChild("Mask").gameObject.AddComponent<UnityEngine.UI.Image>();
            loading.transform.FindChild("Mask").gameObject.AddComponent<YXNewUIYXMaskImageControl>();
            loading.transform.FindChild("ScreenImg").gameObject.AddComponent<RawImage>();
            loading.transform.FindChild("ScreenImg").gameObject.AddComponent<YXResource>().allTextures.Add(new Texture2D(2, 2));
            GameObject notice = Prefab("gaodianwar/UI/UI_gaodianwar_Notice", "1/guanbi", "2/again", "mianban/award", "mianban/4/zfb", "mianban/4/wx", "mianban/4/jf/HeroName");
            notice.transform.FindChild("mianban/4/jf/HeroName").gameObject.AddComponent<Text>();
            Prefab("prefab/base/YXNewGUI/Panel");
            Prefab("prefab/base/YXNewGUI/YXCaptureImage", "ScreenImg").transform.FindChild("ScreenImg").gameObject.AddComponent<RawImage>();
            Prefab("gaodianwar/UI/UI_gaodianwar_MainMenu").AddComponent<UI_gaodianwar_MainMenu_cn>();
            Prefab("gaodianwar/UI/UI_gaodianwar_Achievement").AddComponent<UI_gaodianwar_Achievement_cn>();
            Prefab("gaodianwar/UI/UI_gaodianwar_GiftBag").AddComponent<UI_gaodianwar_GiftBag_cn>();
            Prefab("gaodianwar/UI/UI_gaodianwar_Screen");
            GameObject game = new GameObject("gaodianwar");
            game.AddComponent<GDW_PublicDefine>();
            game.AddComponent<YXSoundResources>();

            paintCanvas pc = paintCanvas.pcanvas;
            Scene scene = new Scene(pc);
            scene.sod = new SceneData(scene);
            scene.ms = new MySprite(scene);
            pc.scene = scene;
            pc.menu.state = 2;
            pc.loadIndex[0] = -1;
            pc.setType(paintCanvas.pcType_loadOver);
            GDW_PlayerPrefs.init();
            GDW_PlayerPrefs.newGuidIndex = -1;
            return scene.sod.sdu;
        }

        // Screens' buttons and the loading overlay's screen change: from the main
        // menu the store button captures the screen (the capture camera's OnRenderImage), covers it with the loading
        // overlay and ends on screen 13 with the overlay gone and input open again.
        [Fact]
        public void MainMenuStoreButtonEndsOnTheStoreScreen()
        {
            SceneDataUI sdu = Screens(ScreenTable);
            sdu.setUiTo(8, 2);
            EngineHost.Frames(60);
            UI_gaodianwar_MainMenu_cn._instance.clickStore();
            Assert.True(GDW_PublicDefine.loadPrefab.activeSelf);
            Assert.False(YXInput.enabled);
            EngineHost.Frames(90);
            Assert.Equal(13, sdu.uispIndex);
            Assert.IsType<UI_gaodianwar_Screen>(sdu.getUi());
            Assert.False(GDW_PublicDefine.loadPrefab.activeSelf);
            Assert.True(YXInput.loadEnabled);
        }

        // Screens' buttons: on Achievement and on GiftBag, back leads to the main menu (8) and store
        // to screen 13.
        [Fact]
        public void AchievementAndGiftBagButtonsLeadToMainMenuAndStore()
        {
            foreach (int screen in new[] { yxvar._UISP_gaodianwar_Achievement, yxvar._UISP_gaodianwar_GiftBag })
                foreach (int to in new[] { 8, 13 })
                {
                    SceneDataUI sdu = Screens(ScreenTable);
                    sdu.setUiTo(8, 2);
                    EngineHost.Frames(45);
                    sdu.setUiTo(screen, 2);
                    EngineHost.Frames(45);
                    GameObject frame = ((YXbaseUIInterFace)sdu.getUi()).curFrameObj;
                    if (screen == yxvar._UISP_gaodianwar_Achievement && to == 8) frame.GetComponent<UI_gaodianwar_Achievement_cn>().back();
                    if (screen == yxvar._UISP_gaodianwar_Achievement && to == 13) frame.GetComponent<UI_gaodianwar_Achievement_cn>().clickStore();
                    if (screen == yxvar._UISP_gaodianwar_GiftBag && to == 8) frame.GetComponent<UI_gaodianwar_GiftBag_cn>().back();
                    if (screen == yxvar._UISP_gaodianwar_GiftBag && to == 13) frame.GetComponent<UI_gaodianwar_GiftBag_cn>().clickStore();
                    EngineHost.Frames(2);
                    Assert.Equal(to, sdu.uispIndex);
                }
        }

        // Screen-space canvas size: a screen slides in from the canvas's width, the screen's 640, to 0.
        [Fact]
        public void ScreenSlidesInFromTheScreenWidth()
        {
            SceneDataUI sdu = Screens(ScreenTable);
            sdu.setUiTo(8, 2);
            RectTransform frame = ((YXbaseUIInterFace)sdu.getUi()).curFrameObj.GetComponent<RectTransform>();
            Assert.Equal(640f, frame.anchoredPosition.x);
            EngineHost.Frames(45);
            Assert.Equal(0f, frame.anchoredPosition.x);
        }

        // Animator states: two heroes' YXAnimators on one controller; each animator enters the default
        // state by itself, and the enter and loop-over events of its behaviour reach only its own YXAnimator.
        [Fact]
        public void TwoYXAnimatorsOnOneControllerGetOnlyTheirOwnStateEvents()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new[] { new AnimationClip { name = "idle", length = 0.5f, isLooping = true } };
            controller.behaviours.Add(ScriptableObject.CreateInstance<YXAnimatorBehaviour>());
            List<string> entered = new List<string>(), over = new List<string>();
            foreach (string hero in new[] { "a", "b" })
            {
                GameObject go = new GameObject(hero);
                go.AddComponent<Animator>().runtimeAnimatorController = controller;
                YXAnimator yxa = go.AddComponent<YXAnimator>();
                yxa.OnStateEnter = (a, clip) => entered.Add(a.name + ":" + clip);
                yxa.OnStateOver = (a, clip) => over.Add(a.name + ":" + clip);
            }
            EngineHost.Frame();
            Assert.Equal(new[] { "a:idle", "b:idle" }, entered);
            EngineHost.Frames(16);
            Assert.Equal(new[] { "a:idle", "b:idle" }, over);
        }

        // Animator loop-over events: a polled YXAnimator (no behaviour on its controller) reports each loop of a looping
        // clip once, long clips and short ones alike; with YXAnimatorBehaviour, each loop is reported once over many
        // loops, and again after the state is left and entered anew.
        [Fact]
        public void YXAnimatorReportsEachLoopOnceAlsoAfterTheStateIsEnteredAgain()
        {
            foreach (float length in new[] { 0.5f, 0.2f })
            {
                EngineHost.Reset();
                EngineHost.ThrowExceptions = true;
                RuntimeAnimatorController polled = new RuntimeAnimatorController();
                polled.animationClips = new[] { new AnimationClip { name = "idle", length = length, isLooping = true } };
                GameObject hero = new GameObject("hero");
                hero.AddComponent<Animator>().runtimeAnimatorController = polled;
                int loops = 0;
                hero.AddComponent<YXAnimator>().OnStateOver = (a, clip) => loops++;
                EngineHost.Frame(); // enters idle
                EngineHost.Frames((int)Math.Round(20 * length * 30) + 2); // 20 loops and a little
                Assert.Equal(20, loops);
            }

            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new[] { new AnimationClip { name = "idle", length = 0.5f, isLooping = true }, new AnimationClip { name = "run", length = 0.5f, isLooping = true } };
            controller.behaviours.Add(ScriptableObject.CreateInstance<YXAnimatorBehaviour>());
            GameObject go = new GameObject("a");
            go.AddComponent<Animator>().runtimeAnimatorController = controller;
            YXAnimator yxa = go.AddComponent<YXAnimator>();
            List<string> over = new List<string>();
            yxa.OnStateOver = (a, clip) => over.Add(clip);
            EngineHost.Frame(); // enters idle
            EngineHost.Frames(15 * 40 + 7); // 40 loops and a half
            Assert.Equal(40, over.Count);
            yxa.setAnimationClipIndex("run");
            EngineHost.Frames(7);
            yxa.setAnimationClipIndex("idle");
            over.Clear();
            EngineHost.Frames(15 * 2 + 7); // 2 loops and a half
            Assert.Equal(new[] { "idle", "idle" }, over);
        }

        // Action control (YXBaseAnimatorControl, as YX3DSprite adds it to a 3D hero): an action asked for with type 1,
        // "change once the current action has played", is taken when the current clip ends.
        [Fact]
        public void ActionQueuedUntilTheClipEndsIsTakenAtItsEnd()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new[] { new AnimationClip { name = "0", length = 0.5f, isLooping = true } };
            GameObject hero = new GameObject("hero");
            Animator animator = hero.AddComponent<Animator>();
            animator.runtimeAnimatorController = controller;
            YXBaseAnimatorControl control = hero.AddComponent<YXBaseAnimatorControl>();
            EngineHost.Frames(5);
            control.setActionToActionType(3, 1);
            Assert.Equal(0, control.getActionType());
            EngineHost.Frames(15);
            Assert.Equal(3, control.getActionType());
            Assert.Equal(3, animator.GetInteger("actionType"));
        }

        // UI animators (YXNewUIAnimatorControl): an empty slot in the animators list, which its OnEnable and Update pass
        // over, is passed over by the button's click and trigger too; the other animators still toggle.
        [Fact]
        public void UIAnimatorButtonClickPassesOverAnEmptySlot()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            GameObject button = new GameObject("button");
            button.SetActive(false);
            Animator animator = new GameObject("panel").AddComponent<Animator>();
            YXNewUIAnimatorControl control = button.AddComponent<YXNewUIAnimatorControl>();
            control.animators = new List<Animator> { null, animator };
            button.SetActive(true);
            EngineHost.Frame();
            control.OnButtonClick();
            Assert.Equal((int)YXNewUIAnimatorControl.YXUIAnimatorState.open, animator.GetInteger(control.state));
            control.OnButtonClickTrigger();
            Assert.True(animator.GetBool(control.OnButtonClickTrigger_));
        }

        // Splash: when its intro state exits, the bar fills, and one second later it asks the engine
        // for scene test1.
        [Fact]
        public void SplashFillsItsBarAfterTheIntroAndLoadsTest1()
        {
            EngineHost.Reset();
            EngineHost.ThrowExceptions = true;
            List<string> lines = new List<string>();
            Action<string> output = EngineHost.Output;
            EngineHost.Output = lines.Add;
            try
            {
                GameObject splash = new GameObject("splash");
                splash.SetActive(false); // the scene's objects get their inspector values before they wake
                GameObject bar = new GameObject("bar");
                bar.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
                bar.transform.SetParent(splash.transform);
                GameObject clip = new GameObject("ClipRect");
                RectTransform clipRect = clip.AddComponent<RectTransform>();
                clip.transform.SetParent(bar.transform);
                new GameObject("life").AddComponent<RectTransform>().SetParent(clip.transform);
                GameObject intro = new GameObject("intro");
                intro.transform.SetParent(splash.transform);
                RuntimeAnimatorController controller = new RuntimeAnimatorController();
                controller.animationClips = new[] { new AnimationClip { name = "intro", length = 1f } };
                intro.AddComponent<Animator>().runtimeAnimatorController = controller;
                intro.AddComponent<YXAnimator>();
                YXLoadScene load = splash.AddComponent<YXLoadScene>();
                load.loadControl = bar.AddComponent<YXNewUIYXLoadingControl>();
                splash.SetActive(true);

                EngineHost.Frames(20);
                Assert.Equal(0f, load.loadControl.value);
                EngineHost.Frames(15);
                Assert.True(load.loadControl.value > 0f);
                Assert.Equal(200f * load.loadControl.value, clipRect.sizeDelta.x, 3);
                Assert.DoesNotContain("[scene] test1", lines);
                EngineHost.Frames(30);
                Assert.Contains("[scene] test1", lines);
            }
            finally { EngineHost.Output = output; }
        }

        /// <summary>Table 281 for these tests: the main menu at 8 and the store at 13, as the screens' buttons name them
        /// (the store is the plain screen: it has no class in the tree), Achievement at 10 and GiftBag at 11 (yxvar._UISP_*).</summary>
        static readonly string[] ScreenTable = { "", "", "", "", "", "", "", "", "UI_gaodianwar_MainMenu", "", "UI_gaodianwar_Achievement", "UI_gaodianwar_GiftBag", "", "UI_gaodianwar_Screen" };
    }
}
