/*
 * Stands in for Unity's loader and inspector so the game's scripts can run as a console program.
 * The constructor builds every object the scripts expect, wires their public fields and runs the
 * first frame. Main then reads one command per line from standard input, and Run turns each
 * command into pointer input, a button call or a trigger message before stepping one frame. Status
 * reads the resulting state back as one line, and the tests drive the same three members. All
 * objects and pointer state live in the stub engine's statics, so each new GameScene clears the
 * previous one's.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the scene that Unity would load, sets the scripts' fields as the
/// inspector would, runs frames and feeds them the commands typed on standard input.
/// </summary>
public class GameScene
{
    public TapController tap;
    public RotationHandler modShelf;
    public RotationHandler atomShelf;
    public RewardedUnlocking unlocking;
    public ViewOptimizer viewTrigger;
    public GameObject[] mods;
    public GameObject[] atoms;

    public static void Main()
    {
        GameScene scene = new GameScene();
        Console.WriteLine(scene.Status());
        string line;
        // Stops at end of input; each line is one command, and the new status is printed after it.
        while ((line = Console.ReadLine()) != null)
        {
            scene.Run(line);
            Console.WriteLine(scene.Status());
        }
    }

    /// <summary>
    /// Builds a fresh scene and runs its first frame.
    /// </summary>
    public GameScene()
    {
        // Empties the engine's object list and pointer state, so objects of an earlier scene are
        // neither found nor updated.
        Host.NewScene();
        // The drag tests treat 1080 as the full screen width, so a drag from 0 to 1080 spans the
        // screen.
        Screen.width = 1080;
        Camera camera = Make("Main Camera", null).AddComponent<Camera>();
        // Rays start at the camera's z of -10 and items sit at z 0, so a raycast meets them 10
        // units ahead; a camera at positive z would miss them.
        camera.transform.localPosition = new Vector3(0, 0, -10);

        GameObject view = Make("View", null);
        ModelLook look = view.AddComponent<ModelLook>();
        look.firstZoom = 1;
        look.secondZoom = 1.5f;
        GameObject manager = Make("Game Manager", null);
        manager.AddComponent<ChallengeGMC>();
        unlocking = manager.AddComponent<RewardedUnlocking>();

        tap = Make("Tap Controller", null).AddComponent<TapController>();
        tap.mainCamera = camera;
        tap.transferanim = Make("Transition", null).AddComponent<Animator>();
        tap.mainScene = Make("Main Scene", null);
        tap.challengeScene = Make("Challenge Scene", null);
        tap.chalGMPanel = Make("Challenge Panel", null);
        tap.shopMod = Make("Shop Mod", null);
        tap.shopAtom = Make("Shop Atom", null);
        tap.shopLiquid = Make("Shop Liquid", null);
        // One arrow per screen; Status reports the index of the first active one, from 0 for the
        // main screen to 4 for the challenge screen, or -1 if none is active.
        tap.selUIArrows = Enumerable.Range(0, 5).Select(i => Make("arrow" + i, null)).ToArray();
        tap.viewCont = view;
        tap.mdl = look;
        // The vape hangs under the free holder inside the view, so the view's zoom scales it; the
        // challenge holder sits in the challenge panel instead.
        tap.freeGMHolder = Make("Free Holder", view.transform).transform;
        tap.chalGMHolder = Make("Challenge Holder", tap.chalGMPanel.transform).transform;
        tap.vapeObj = Make("Vape", tap.freeGMHolder);
        tap.smoke1 = Make("Smoke 1", tap.vapeObj.transform).AddComponent<ParticleSystem>();
        tap.smoke2 = Make("Smoke 2", tap.vapeObj.transform).AddComponent<ParticleSystem>();
        tap.smokeMat = new Material();
        tap.smokeMat.SetColor("_TintColor", new Color(1, 1, 1));
        tap.mainSource = camera.gameObject.AddComponent<AudioSource>();
        tap.gmManager = manager;
        // One colour per liquid item 0..3; tapping liquid 2, for example, tints the smoke blue
        // (0,0,1).
        tap.vapeColors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
        // Smoke heights 1.0, 1.1 … 1.9, one per atom: atom 4 gives 1 + 4/10 = 1.4.
        tap.smokePos = Enumerable.Range(0, 10).Select(i => 1 + i / 10f).ToArray();

        // The mod shelf gets 20 items turning up to 90 degrees; the atom shelf gets 10 items
        // turning up to 45.
        modShelf = MakeShelf(tap.shopMod, "mod", 20, 90);
        atomShelf = MakeShelf(tap.shopAtom, "atom", 10, 45);
        // Find only sees objects active in the hierarchy; these lookups run before the first
        // frame, while every shop screen is still active as created.
        mods = Enumerable.Range(0, 20).Select(i => GameObject.Find("mod" + i)).ToArray();
        atoms = Enumerable.Range(0, 10).Select(i => GameObject.Find("atom" + i)).ToArray();
        // Liquids get no shelf, only four items straight under their screen.
        for (int i = 0; i < 4; i++)
        {
            MakeItem(tap.shopLiquid.transform, "liquid", "shop_liquid", i);
        }
        unlocking.ninthBanner = Make("Ninth Atom Banner", tap.shopAtom.transform);
        unlocking.thirdModBanner = Make("Third Mod Banner", tap.shopMod.transform);

        GameObject trigger = Make("View Trigger", null);
        trigger.AddComponent<Collider>();
        viewTrigger = trigger.AddComponent<ViewOptimizer>();
        // The first frame calls Start on each script before any command arrives.
        Host.Frame();
    }

    private static GameObject Make(string name, Transform parent)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent);
        return obj;
    }

    /// <summary>
    /// The screen's child 0 is the shelf, whose child 0 holds the items.
    /// </summary>
    private static RotationHandler MakeShelf(GameObject screen, string item, int count, int maxAngle)
    {
        // The shelf object both hosts the handler and is what it turns; its items go one level
        // below, under a content object that stays at the origin.
        GameObject shelf = Make(item + " shelf", screen.transform);
        RotationHandler handler = shelf.AddComponent<RotationHandler>();
        handler.rotationalContent = shelf;
        handler.maxAngle = maxAngle;
        Transform content = Make(item + "s", shelf.transform).transform;
        for (int i = 0; i < count; i++)
        {
            MakeItem(content, item, "shop_" + item, i);
        }
        return handler;
    }

    /// <summary>
    /// Item i lies under screen point (100 * i + 50, 500).
    /// </summary>
    private static void MakeItem(Transform parent, string item, string objectID, int i)
    {
        GameObject obj = Make(item + i, parent);
        // Screens, shelves and contents all stay at the origin, so this local position is also the
        // world position the raycast tests. With size 100, the box spans x from 100i to 100i+100
        // and y from 450 to 550: item 5 answers a press from x 500 to 600. Items of all shops
        // share these spots; the raycast skips inactive objects, so only the open shop's items are
        // hit.
        obj.transform.localPosition = new Vector3(100 * i + 50, 500, 0);
        ObjectID id = obj.AddComponent<ObjectID>();
        id.objectID = objectID;
        id.numberID = i;
        obj.AddComponent<Collider>().size = new Vector3(100, 100, 100);
        obj.AddComponent<Animator>();
        // Each item gets three plain children: Status reads child 2 of a mod and child 1 of an
        // atom as its highlight.
        for (int child = 0; child < 3; child++)
        {
            Make(obj.name + " part" + child, obj.transform);
        }
    }

    /// <summary>
    /// Runs one command, then one frame.
    /// </summary>
    public void Run(string command)
    {
        // Extra spaces are dropped; a verb is read only from two or three words, so anything else
        // falls through to the usage line.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length == 2 || words.Length == 3 ? words[0] : "";
        GameObject item = words.Length == 2 ? GameObject.Find(words[1]) : null;
        // GetMethod with a name alone looks only at public methods; the Open prefix below keeps
        // clicks to the screen-opening buttons.
        MethodInfo button = verb == "click" ? typeof(TapController).GetMethod(words[1]) : null;
        if (words.Length == 3 && (verb == "press" || verb == "move" || verb == "release") &&
            float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
        {
            // Only sets the pointer; the frame at the end turns a change of pressed state into
            // button down or up. A press and a release therefore need two commands, each with its
            // own frame.
            Host.SetPointer(x, y, verb != "release");
        }
        else if (button != null && button.Name.StartsWith("Open"))
        {
            // The UI buttons call TapController's public Open methods.
            button.Invoke(tap, null);
        }
        else if ((verb == "enter" || verb == "exit") && item && item.GetComponent<ObjectID>())
        {
            // The item must be active and carry ObjectID; its collider goes to the trigger's
            // scripts as the entering or leaving collider.
            viewTrigger.gameObject.SendMessage(verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit",
                item.GetComponent<Collider>());
        }
        else
        {
            // Unknown or malformed commands change nothing, but a frame still runs below.
            Console.WriteLine("press X Y | move X Y | release X Y | click OpenNAME | enter ITEM | exit ITEM");
        }
        Host.Frame();
    }

    /// <summary>
    /// What the player would see, on one line.
    /// </summary>
    public string Status()
    {
        // Screens are listed by their own active flags, with spaces removed from their names, so
        // two active screens would show as a comma list.
        GameObject[] screens = { tap.mainScene, tap.challengeScene, tap.shopMod, tap.shopAtom, tap.shopLiquid };
        return string.Join(" ",
            "screen=" + string.Join(",", screens.Where(s => s.activeSelf).Select(s => s.name.Replace(" ", ""))),
            "mode=" + GamemodeManager.gamemode,
            "atom=" + tap.curAtom,
            "mod=" + tap.curMod,
            "tint=" + tap.smokeMat.GetColor("_TintColor").ToString().Replace(" ", ""),
            "smoke=" + tap.smoke1.transform.localPosition.y,
            "arrow=" + Array.FindIndex(tap.selUIArrows, a => a.activeSelf),
            "zoom=" + tap.viewCont.transform.localScale.x,
            "modShelf=" + modShelf.rotationalContent.transform.eulerAngles.y,
            "atomShelf=" + atomShelf.rotationalContent.transform.eulerAngles.y,
            "volume=" + tap.mainSource.volume,
            "banners=" + string.Join(",", new[] { unlocking.ninthBanner, unlocking.thirdModBanner }
                .Where(b => b.activeSelf).Select(b => b == unlocking.ninthBanner ? "atom9" : "mod3")),
            "highlights=" + string.Join(",", mods.Where(m => m.transform.GetChild(2).gameObject.activeSelf)
                .Concat(atoms.Where(a => a.transform.GetChild(1).gameObject.activeSelf)).Select(o => o.name)));
    }
}
