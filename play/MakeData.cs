// Writes the start's data: Resources/MyBytes/yxvar.dat.bytes (the table store, written by the game's own writer
// YXConversion.saveArrayToByteArray) holding only the slots the start and the legacy menu read, and blank placeholder
// PNGs (Texture2D.EncodeToPNG) for the images that the start loads, and the opening `mainaction.data` (Menu's start
// action). `dotnet run --project play -- make-data`
// The opening is sprite data as YXSpriteData.readSprite reads it (the game has no writer for it): a BrewGameGzip flag
// byte (0: not packed), then big-endian shorts: version 0 (under 1000: no version; the short is the transform-image
// flag, 0), frames 0, free rects 0, actions 1 (that action: data length 1 (0 would skip it), frames 1, then the frame's
// 9 attributes: delay 1000 ms (it outlasts the 1 s fade), offset x, y, transform, body x, y, w, h, cuts, all 0), action
// rects 0. Its image is the data file's name with .png (a blank placeholder). Menu checks for it at Application.dataPath
// (the folder holding Resources/) and YXSpriteData reads it from Resources/MyTextures/ (as <name>.bytes): same bytes.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using quavoza;

public static class MakeData
{
    /// <summary>The slots, in the order written.</summary>
    public static Vector Tables(out int[] slots)
    {
        // slot 9: the texts the code asks for by number (mvs.getPublicChar); the rest stay empty
        string[] texts = new string[78];
        for (int i = 0; i < texts.Length; i++) texts[i] = "";
        texts[(int)setpicIndex.TiSiBackMainMenu] = "Start a new game? The saved game is replaced.";
        texts[(int)setpicIndex.TiSiGoBackToMain] = "Go back to the main menu?";
        texts[(int)setpicIndex.TiSiExitGame] = "Quit the game?";
        texts[(int)setpicIndex.TiSiIsSetYinxiao] = "Turn the sound on or off?";
        texts[(int)setpicIndex.TiSiToSavezi] = "Save the game?";
        texts[(int)setpicIndex.TiSiContinueDie] = "Continue from here?";
        texts[(int)setpicIndex.TiSiIfEnterAndScene] = "Enter this level?";
        texts[(int)setpicIndex.TiSiIsPassScene] = "Level passed. Go on?";
        texts[70] = "Turn on sound?";
        texts[71] = "Yes";
        texts[72] = "No";
        texts[73] = "Loading";
        texts[75] = "Fit the picture to the screen";
        texts[76] = "Keep the picture's own size";
        texts[77] = "Choose the screen fit";

        // slot 49: the menu's image names (in the order of its titlepic list); slot 51: frames per image, stacked top to bottom
        string[] images = System.Enum.GetNames(typeof(titlepic));
        sbyte[][] cuts = new sbyte[images.Length][];
        for (int i = 0; i < images.Length; i++) cuts[i] = new sbyte[] { 1 };
        cuts[(int)titlepic.charset][0] = 16; cuts[(int)titlepic.diagonal][0] = 2; cuts[(int)titlepic.suzi][0] = 5; cuts[(int)titlepic.charsetup][0] = 4;

        Vector v = new Vector();
        List<int> s = new List<int>();
        void Add(int slot, object table) { s.Add(slot); v.addElement(table); }
        Add(208, new string[] { "project" });                       // project folder names (no <name>InitGame class)
        Add(9, texts);
        Add(3, new int[] { -1, -1, 0, 0 });                       // game settings: level total, selectable total (-1: from slot 55), anchors
        Add(4, new int[] { 0x000000, 0x202020, 0xffffff, 0x404040, 0x101010, 0xffffff, 0x303030 }); // menu colours
        Add(5, new int[] { 0, 1, 2, 3, 4, 5, 6, 7 });             // main menu: display position of items 0-7
        Add(6, new int[] { 0, 1, 2, 3, 4, 5, 6, 7 });             // main menu: button frame of each item
        Add(7, new int[] { 0, 1, 2, 3, 4, 5 });                   // pause menu: display position of items 0-5
        Add(8, new int[] { 0, 1, 2, 3, 4, 5 });                   // pause menu: button frame of each item
        Add(55, new sbyte[] { 0 });                                // level map index: one level
        Add(49, images);
        Add(51, cuts);
        Add(139, new int[] { 640 }); Add(140, new int[] { 1136 }); // device sizes: screen w, h
        Add(141, new int[] { 640 }); Add(142, new int[] { 1136 }); //   design w, h
        Add(143, new bool[] { true });                             //   in use
        // slot 281: the screen class names, one per yxvar._UISP_* index (SceneDataUI_Base.createUISP); "" where none is in the tree
        string[] screens = new string[26];
        for (int i = 0; i < screens.Length; i++) screens[i] = "";
        screens[yxvar._UISP_gaodianwar_MainMenu] = nameof(UI_gaodianwar_MainMenu);
        screens[yxvar._UISP_gaodianwar_GamePlay] = nameof(UI_gaodianwar_GamePlay);
        screens[yxvar._UISP_gaodianwar_Achievement] = nameof(UI_gaodianwar_Achievement);
        screens[yxvar._UISP_gaodianwar_GiftBag] = nameof(UI_gaodianwar_GiftBag);
        Add(yxvar.VAR_GameUIIndexName, screens);
        slots = s.ToArray();
        return v;
    }

    /// <summary>Placeholder art: name and size in pixels (width, height of all frames).</summary>
    static readonly (string name, int w, int h)[] Art =
    {
        ("ui", 640, 1136),   // titlepic.ui: the start screen's full-screen background (Menu.drawStartAction)
        ("mainaction.data", 640, 1136), // the opening's image (YXSpriteData: the data file's name)
    };

    /// <summary>The opening (Menu._MENUMAINMENUACTIONFILENAME_ + ".data"): one action of one 1000 ms frame.</summary>
    public static byte[] OpeningBytes()
    {
        short[] shorts = { 0, 0, 0, 1, 1, 1, 1000, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        byte[] b = new byte[1 + shorts.Length * 2];
        for (int i = 0; i < shorts.Length; i++) { b[1 + i * 2] = (byte)(shorts[i] >> 8); b[2 + i * 2] = (byte)shorts[i]; }
        return b;
    }

    public static byte[] TableBytes()
    {
        int[] slots, sortIndex = null, posIndex = null;
        Vector v = Tables(out slots);
        byte[] b = YXConversion.saveArrayToByteArray(v, slots, ref sortIndex, ref posIndex);
        // the same bytes on every run: zero the time stamp (bytes 4-7) of each gzip entry's header
        int body = 0;
        for (int r = 0; r < 2; r++) body += b[body] << 24 | b[body + 1] << 16 | b[body + 2] << 8 | b[body + 3];
        foreach (int pos in posIndex)
            if (b[body + pos] == 1) for (int k = 4; k < 8; k++) b[body + pos + 5 + k] = 0;
        return b;
    }

    public static int Run(string resources)
    {
        Directory.CreateDirectory(Path.Combine(resources, "MyBytes"));
        string file = Path.Combine(resources, "MyBytes", "yxvar.dat.bytes");
        File.WriteAllBytes(file, TableBytes());
        System.Console.WriteLine(file);
        Directory.CreateDirectory(Path.Combine(resources, "MyTextures"));
        string opening = Menu._MENUMAINMENUACTIONFILENAME_ + ".data";
        foreach (string f in new[] { Path.Combine(Path.GetDirectoryName(resources), opening), Path.Combine(resources, "MyTextures", opening + ".bytes") })
        {
            File.WriteAllBytes(f, OpeningBytes());
            System.Console.WriteLine(f);
        }
        foreach (var a in Art)
        {
            Texture2D t = new Texture2D(a.w, a.h);
            string png = Path.Combine(resources, "MyTextures", a.name + ".png");
            File.WriteAllBytes(png, t.EncodeToPNG());
            System.Console.WriteLine(png);
        }
        return 0;
    }
}
