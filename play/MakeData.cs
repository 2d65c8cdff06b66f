// Writes the start's data: Resources/MyBytes/yxvar.dat.bytes (the table store, written by the game's own writer
// YXConversion.saveArrayToByteArray) holding only the slots the start and the legacy menu read, and blank placeholder
// PNGs (Texture2D.EncodeToPNG) for the images that they load. `dotnet run --project play -- make-data`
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
        texts[75] = "Fit the picture to the screen";
        texts[76] = "Keep the picture's own size";
        texts[77] = "Choose the screen fit";

        // slot 49: the menu's image names (the order of the titlepic list, then 14-16 box corners and 20 the title strip);
        // slot 51: how many frames each image holds, stacked top to bottom
        string[] images = new string[21];
        sbyte[][] cuts = new sbyte[21][];
        for (int i = 0; i < images.Length; i++) { images[i] = ""; cuts[i] = new sbyte[] { 1 }; }
        foreach (titlepic t in System.Enum.GetValues(typeof(titlepic))) images[(int)t] = t.ToString();
        images[14] = "boxcorner"; images[15] = "boxedge"; images[16] = "boxedge2"; images[20] = "titles";
        foreach (KeyValuePair<int, int> c in Frames) cuts[c.Key] = new sbyte[] { (sbyte)c.Value };

        Vector v = new Vector();
        List<int> s = new List<int>();
        void Add(int slot, object table) { s.Add(slot); v.addElement(table); }
        Add(208, new string[] { "project" });                       // project folder names (no <name>InitGame class)
        Add(9, texts);
        Add(44, new int[] { 3, 0, 0, 0, 0, 0, 0, 0, 0, 0 });     // start values: [0] lives, [1] first level, [9] coins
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
        slots = s.ToArray();
        return v;
    }

    /// <summary>Frames per image (slot 51) where the code draws more than one.</summary>
    static readonly Dictionary<int, int> Frames = new Dictionary<int, int>
    {
        { (int)titlepic.charset, 16 }, { (int)titlepic.diagonal, 2 }, { (int)titlepic.suzi, 5 }, { (int)titlepic.charsetup, 4 },
        { 20, 12 },
    };

    /// <summary>Placeholder art: name and size in pixels (width, height of all frames).</summary>
    static readonly (string name, int w, int h)[] Art =
    {
    };

    public static byte[] TableBytes()
    {
        int[] slots, sortIndex = null, posIndex = null;
        Vector v = Tables(out slots);
        return YXConversion.saveArrayToByteArray(v, slots, ref sortIndex, ref posIndex);
    }

    public static int Run(string resources)
    {
        Directory.CreateDirectory(Path.Combine(resources, "MyBytes"));
        string file = Path.Combine(resources, "MyBytes", "yxvar.dat.bytes");
        File.WriteAllBytes(file, TableBytes());
        System.Console.WriteLine(file);
        Directory.CreateDirectory(Path.Combine(resources, "MyTextures"));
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
