// The start: what the engine does for the game's first scene, and no more. It builds the `initGame` object with
// YXInitGame and quavoza.paintCanvas, its cameras and the scene objects the game finds by name, with the inspector
// values the scene gives, then runs the engine stand-in's frame loop, fed by typed input:
//   click X Y   a touch at X, Y (pixels from the top-left of the screen): down, then up
//   key NAME    a key press (Left, Right, Up, Down, W, A, S, D, Space, Z, X, Escape, 0-9)
//   frames N    run N frames
//   quit        stop
// At the end of the input it runs on for a few frames and exits 0.
using System;
using System.IO;
using UnityEngine;
using quavoza;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "make-data") return MakeData.Run(Scene1.FindResources());
        Scene1.Start(Scene1.FindResources());
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (!Scene1.Command(line)) return 0;
        }
        EngineHost.Frames(30);
        return 0;
    }
}

/// <summary>The first scene's objects, as the engine would load them, and the typed commands.</summary>
public static class Scene1
{
    public static string FindResources()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !Directory.Exists(Path.Combine(dir, "Resources"))) dir = Path.GetDirectoryName(dir);
        return dir == null ? Path.Combine(Directory.GetCurrentDirectory(), "Resources") : Path.Combine(dir, "Resources");
    }

    public static void Start(string resources)
    {
        EngineHost.ResourcesPath = resources;
        Screen.SetResolution(640, 1136, true); // YXInitGame.screenWidth/screenHeight, the size the game is designed for

        GameObject newUI = new GameObject("NewUI");
        GameObject canvasObj = new GameObject("Canvas");
        canvasObj.transform.SetParent(newUI.transform);
        canvasObj.AddComponent<RectTransform>();
        canvasObj.AddComponent<Canvas>();
        for (int i = 1; i < 5; i++) // the canvas's grouping children, made in the scene (createItem's templates are prefabs)
        {
            GameObject son = new GameObject("YXUI" + i);
            son.AddComponent<RectTransform>();
            son.transform.SetParent(canvasObj.transform);
        }

        // prefab templates the start instantiates (engine assets, which the stand-in cannot read from files)
        GameObject label = new GameObject("YXlabel");
        label.AddComponent<MeshRenderer>();
        label.AddComponent<TextMesh>();
        label.SetActive(false);
        Resources.Add("prefab/base/YXGUI/YXlabel", label);

        GameObject init = new GameObject("initGame");
        init.SetActive(false); // components get their inspector values before Awake, as a scene loads them
        Camera camera2d = AddCamera(init, "YX2DCamera", true);
        Camera camera3d = AddCamera(init, "SceneCamera2D", false);
        Camera camera2dBuffer = AddCamera(init, "YX2DCameraBuffer", true);
        new GameObject("ClipCameras").transform.SetParent(init.transform);
        new GameObject("YXLable").transform.SetParent(init.transform);
        init.AddComponent<yxscenegameobjects>();

        paintCanvas pc = init.AddComponent<paintCanvas>();
        pc.camera2d = camera2d;
        pc.camera3d = camera3d;
        pc.camera2dBuffer = camera2dBuffer;
        pc.enabled = false; // YXInitGame enables it once no resource download is needed

        YXInitGame ig = init.AddComponent<YXInitGame>();
        ig.isConnectMode = 1; // no resource download at the start
        ig.ResUpdateHttpURL = Environment.GetEnvironmentVariable("QUAVOZA_RES_URL") ?? "http://127.0.0.1:8080/unityRes/";
        ig.screenWidth = 640;
        ig.screenHeight = 1136;
        ig.initToUiIndex = yxvar._UISP_gaodianwar_MainMenu; // the first screen: the main menu, where the screens' back buttons lead
        init.SetActive(true);
        EngineHost.Frames(2);
    }

    static Camera AddCamera(GameObject parent, string name, bool orthographic)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.transform.position = new Vector3(0, 0, -10);
        Camera c = go.AddComponent<Camera>();
        c.orthographic = orthographic;
        c.orthographicSize = paintCanvas.orthographicSize;
        return c;
    }

    /// <summary>Runs one typed command; false when the input asks to quit.</summary>
    public static bool Command(string line)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0].ToLowerInvariant())
        {
            case "click":
            case "touch":
                Vector3 pos = new Vector3(float.Parse(w[1]), Screen.height - float.Parse(w[2]), 0);
                Input.SetMousePosition(pos);
                Input.SetMouseButton(0, true);
                EngineHost.Frames(2);
                Input.SetMouseButton(0, false);
                EngineHost.Frames(3);
                break;
            case "key":
                KeyCode k = KeyOf(w[1]);
                Input.SetKey(k, true);
                EngineHost.Frames(2);
                Input.SetKey(k, false);
                EngineHost.Frames(3);
                break;
            case "frames":
                EngineHost.Frames(int.Parse(w[1]));
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("? click X Y | key NAME | frames N | quit");
                break;
        }
        return !EngineHost.QuitRequested;
    }

    static KeyCode KeyOf(string name)
    {
        if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
        switch (name.ToLowerInvariant())
        {
            case "left": return KeyCode.LeftArrow;
            case "right": return KeyCode.RightArrow;
            case "up": return KeyCode.UpArrow;
            case "down": return KeyCode.DownArrow;
        }
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }
}
