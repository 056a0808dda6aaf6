// The host's part, which Unity plays for the game: builds the game's one scene as the editor would,
// registers it as scene 0 and hands the scripts the player's typed input, one line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared state lives in Objects, which Build fills again on every load; Type and Press look
/// objects up there by name, so a renamed field or alias changes which object a command reaches.
/// </summary>
public static class Example
{
    /// <summary>
    /// Length of every simulated frame in seconds; wait 0.05 runs three frames, at t = 0, 0.02 and
    /// 0.04, and no extra one after them.
    /// </summary>
    const float FrameTime = 0.02f;
    const string Usage = "usage: a button's handler (PlayButton, ColorButton, BlueColor, RedSkin, LevelsButton, " +
        "RestartButton, BuyNonConsumable 0, ...), land, swipe DX, fall, hit or wait SECONDS";

    /// <summary>The scene's objects, each named after the fields that point at it.</summary>
    public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

    // Fields whose object the scene names otherwise.
    static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
    {
        ["PlayerRB"] = "Player", ["PlayerMesh"] = "Player", ["PlayerTrail"] = "Player", ["PlayerMaterial"] = "Player",
        ["PlayerRigidbodyComponent"] = "Player", ["PlayerColor"] = "Player", ["SceneTransform"] = "Scene",
        ["Windzone1"] = "Windzone", ["PlayerController.text"] = "Points", ["PlayerController.text2"] = "Points2",
        ["text"] = "HiScoreGO", ["text2"] = "HiScoreGO2",
    };

    // A handler, the Button that calls it and the lock that covers that button while it is shown.
    static readonly string[][] Buttons = ("DarklightChange DarklightBU,PinkColor PinKB,BlueColor BlueB Lock,YellowColor YellowB Lock1," +
        "GreenColor GreenB Lock2,WhiteSkin WhiteB,RedSkin RedB,PurpleSkin PurpleB,BlueSkin BlueBu,ColorButton ColorMenuButton," +
        "BuyNonConsumable NoAds").Split(',').Select(b => b.Split(' ')).ToArray();

    /// <summary>
    /// Materials get these colours by index modulo 4: Materials[5] gets Skins[1], Materials[6] gets
    /// Skins[2].
    /// </summary>
    static readonly Color32[] Skins =
    {
        new Color32(255, 255, 255, 255), new Color32(220, 40, 60, 255), new Color32(140, 70, 170, 255), new Color32(50, 110, 220, 255),
    };

    /// <summary>
    /// Reads standard input until it ends; each line is handled in turn, and nothing runs between
    /// lines.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
            Type(line);
    }

    /// <summary>The Unity player's start: scene 0 registered, loaded and run for its first frame.</summary>
    public static void Start()
    {
        // Scene0 must be set before LoadLevel, since Host.Load calls it; a script that reloads the
        // level reaches Build again through it.
        Host.Scene0 = Build;
        Application.LoadLevel(0);
        // Loading only builds the scene; this first frame is what calls Start on the new scripts.
        Host.Frame(FrameTime);
    }

    /// <summary>Scene 0: every script on its object, every field the scripts read set.</summary>
    public static void Build()
    {
        // A reload starts the name table empty, so no entry points at an object the load has
        // already marked destroyed.
        Objects.Clear();
        var scripts = new List<MonoBehaviour>();
        // Collects every script added here so Fill can set their fields once all named objects
        // exist.
        T Add<T>(GameObject go) where T : MonoBehaviour
        {
            var script = go.AddComponent<T>();
            scripts.Add(script);
            return script;
        }

        var canvas = Make("Canvas");
        var ui = Add<UI>(canvas);
        Add<Game>(canvas);
        Add<AdsController>(canvas);
        // Set by hand because Fill only fills fields holding Unity objects, not a string array.
        Add<PurchaseManager>(canvas).NonConsumableProducts = new[] { "Noads" };
        Make("Camera", "MainCamera").AddComponent<Camera>();
        Make("Cylinder").AddComponent<MeshRenderer>();

        var player = Make("Player", "Player");
        player.transform.position = new Vector3(5f, 6f, 0f);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        // Must exist before the player's renderers take UI materials 1 and 5, which are both
        // coloured Skins[1].
        ui.Materials = Materials("UI", 8);
        player.AddComponent<MeshRenderer>().material = ui.Materials[1];
        player.AddComponent<TrailRenderer>().material = ui.Materials[5];
        var controller = Add<PlayerController>(player);
        controller.Materials = Materials("PlayerController", 16);
        controller.speed = 1f;
        // Materials 1, 0, 2 and 3 give Skins[1], Skins[0], Skins[2] and Skins[3]; Color is a
        // struct, so later changes to the materials do not reach this array.
        ui.Colors = new[] { 1, 0, 2, 3 }.Select(i => ui.Materials[i].color).ToArray();
        ui.Pink = new Color32(236, 144, 192, 255);
        ui.Blue = new Color32(104, 156, 195, 255);
        ui.Yellow = new Color32(234, 190, 68, 255);
        ui.Green = new Color32(173, 200, 99, 255);
        // Builds 81 sprites, each printed by its name, so an Image set to the sprite at index 12
        // shows as Localization[12].
        ui.Localization = Enumerable.Range(0, 81).Select(i => new Sprite { name = $"Localization[{i}]" }).ToArray();

        // Host.Enter hands the ball each zone's Collider, so both zones need one.
        foreach (var zone in new[] { Make("DeathZone"), Make("PlayerDead1") })
        {
            zone.AddComponent<Collider>();
            zone.AddComponent<AudioSource>();
        }
        // The particle objects start hidden and are registered as Particles[0] to Particles[7].
        Add<PlayerDead>(Objects["DeathZone"]).Particles = Enumerable.Range(0, 8).Select(i => Make($"Particles[{i}]", active: false)).ToArray();
        Add<PlayerDead1>(Objects["PlayerDead1"]);

        // Platforms[0] starts the tower; [1] and [2] wait, inactive, to be copied.
        var platforms = new GameObject[3];
        // Packs 1 and 2 hang under this inactive object, so activeInHierarchy is false for them
        // and Frame and Send skip their scripts; copies made by Instantiate have no parent and do
        // run.
        var prefabs = Make("Prefabs", active: false);
        // Each pack holds Platform as child 0 and Trigger as child 1, and the land command relies
        // on that order.
        for (int i = 0; i < 3; i++)
        {
            var pack = new GameObject("Pack" + i);
            pack.transform.SetParent((i == 0 ? Make("Scene") : prefabs).transform);
            var platform = new GameObject("Platform") { tag = "Platform" };
            var trigger = new GameObject("Trigger");
            foreach (var part in new[] { platform, trigger })
            {
                part.transform.SetParent(pack.transform);
                part.AddComponent<Collider>();
            }
            // The Animator fields point inside the pack, so Instantiate repoints them at the
            // copy's parts; the shared platforms array is not a Unity object and stays the same
            // for every copy.
            var jump = Add<PlatformDead>(trigger);
            jump.AnimatorComponent = platform.AddComponent<Animator>();
            jump.PlatfromAnimator = pack.AddComponent<Animator>();
            jump.Platforms = platforms;
            jump.JumpSpeed = 0.3f;
            jump.timeCount = 0.05f;
            // Only the tower's first platform rotates.
            if (i == 0) Add<PlatformRotateController>(platform).MoveSpeed = 1f;
            platforms[i] = pack;
        }

        // Runs after every object above exists, so a field named after one of them gets it; any
        // other unset field creates a new object under its own name.
        foreach (var script in scripts) Fill(script);
        // These names must already have been made by Fill from some field; the dictionary indexer
        // throws otherwise.
        foreach (var name in "ColorMenu GameOverMenu LockLevel1 LockLevel2 LockLevel3 Levels Ads Endless".Split())
            Objects[name].AddComponent<Image>().sprite = new Sprite { name = name };
        // Hidden while Host.Load mutes output, so the start prints none of these lines.
        foreach (var name in "Level1 Level2 Level3 Level4 Level5 Level6 Level7 Points Points2 HiScoreGO HiScoreGO2 UI LockLevel1 LockLevel2 LockLevel3 Windzone".Split())
            Objects[name].SetActive(false);
        // Parented under UI, the game-over menu is visible only while UI is shown too.
        Objects["GameOverMenu"].transform.SetParent(Objects["UI"].transform);
    }

    /// <summary>One line of the player's input, then a frame.</summary>
    public static void Type(string line)
    {
        // Accepts one or two words, and a second word must parse as an invariant-culture float:
        // swipe -2.5 gives amount -2.5, while swipe 2,5 is refused.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float amount = 0f;
        if (words.Length is 0 or > 2 || words.Length == 2 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
        {
            Console.WriteLine(Usage);
            return;
        }
        var ball = Objects["Player"];
        switch (words[0])
        {
            // Runs its own frames and returns before the single frame that other commands get.
            case "wait" when words.Length == 2:
                for (float t = 0f; t < amount; t += FrameTime) Host.Frame(FrameTime);
                return;
            // Checked before the word-count cases, so land 3 with the ball out of play reports
            // this message rather than the usage.
            case "land" or "swipe" or "fall" or "hit" when !ball.activeInHierarchy || ball.GetComponent<Rigidbody>().isKinematic:
                Console.WriteLine("the ball is not in play");
                return;
            case "land" when words.Length == 1:
                // The next platform is the first pack of the tower that no landing has touched yet.
                var tower = Objects["Scene"].transform;
                // First throws if every pack's trigger already has a nonzero i.
                var pack = Enumerable.Range(0, tower.childCount).Select(tower.GetChild).First(p => p.GetChild(1).GetComponent<PlatformDead>().i == 0);
                // The platform collision comes first, then the ball enters the pack's trigger,
                // both within this one command and before its frame.
                Host.Collide(ball, pack.GetChild(0).gameObject);
                Host.Enter(pack.GetChild(1).gameObject, ball);
                break;
            case "swipe" when words.Length == 2:
                Host.Swipe(amount);
                break;
            case "fall" when words.Length == 1:
                Host.Enter(Objects["DeathZone"], ball);
                break;
            case "hit" when words.Length == 1:
                Host.Enter(Objects["PlayerDead1"], ball);
                break;
            default:
                // A number given to a handler is truncated to int, so BuyNonConsumable 0.9 calls
                // it with 0.
                if (!Press(words[0], words.Length == 2 ? (int)amount : null))
                {
                    Console.WriteLine(Usage);
                    return;
                }
                break;
        }
        // Also runs after a refused press, since Press still returned true.
        Host.Frame(FrameTime);
    }

    /// <summary>A press on the button whose handler that is, unless the button is disabled or locked.</summary>
    static bool Press(string handler, int? argument)
    {
        // UI is searched before PurchaseManager, and DeclaredOnly keeps inherited members such as
        // StartCoroutine out.
        var method = new[] { typeof(UI), typeof(PurchaseManager) }
            .Select(t => t.GetMethod(handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)).FirstOrDefault(m => m != null);
        // The handler must return void and take either no parameter or one int, as the command
        // gave; BuyNonConsumable with no number is refused.
        if (method == null || method.ReturnType != typeof(void) ||
            !method.GetParameters().Select(p => p.ParameterType).SequenceEqual(argument == null ? System.Type.EmptyTypes : new[] { typeof(int) }))
            return false;
        // Handlers missing from Buttons are sent without any checks.
        var button = Buttons.FirstOrDefault(b => b[0] == handler);
        // A button counts as locked when its lock object is active in the hierarchy, for example
        // BlueB while Lock shows.
        if (button != null && (!Objects[button[1]].GetComponent<Button>().interactable || button.Length == 3 && Objects[button[2]].activeInHierarchy))
            Console.WriteLine($"{button[1]} can't be pressed");
        else
            Objects["Canvas"].SendMessage(handler, argument);
        return true;
    }

    /// <summary>Sets every unset field of a script to the scene's object named after it.</summary>
    static void Fill(MonoBehaviour script)
    {
        // GetFields gives public fields only, and value-type fields never read as null, so they
        // are skipped.
        foreach (var field in script.GetType().GetFields())
            if (field.GetValue(script) == null && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
            {
                // A class-qualified alias wins over a plain one: PlayerController.text goes to
                // Points and any other script's text to HiScoreGO; without an alias, the field's
                // own name is used.
                string name = Aliases.GetValueOrDefault($"{script.GetType().Name}.{field.Name}") ?? Aliases.GetValueOrDefault(field.Name) ?? field.Name;
                var go = Objects.GetValueOrDefault(name) ?? Make(name);
                // A GameObject field gets the object and an AudioClip field a new clip of that
                // name; any other field gets that object's component of the field's type, added if
                // missing, so a Rigidbody field named PlayerRB gets Player's Rigidbody.
                field.SetValue(script, field.FieldType == typeof(GameObject) ? go
                    : field.FieldType == typeof(AudioClip) ? new AudioClip { name = name }
                    : go.GetComponent(field.FieldType) ?? go.AddComponent(field.FieldType));
            }
    }

    /// <summary>
    /// Registers the object under its name, replacing any earlier entry of that name; objects made
    /// with new GameObject, such as the packs, stay out of Objects.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        return Objects[name] = go;
    }

    /// <summary>
    /// Produces names like PlayerController.Materials[6], coloured Skins[6 % 4], which is Skins[2].
    /// </summary>
    static Material[] Materials(string owner, int count) =>
        Enumerable.Range(0, count).Select(i => new Material { name = $"{owner}.Materials[{i}]", color = Skins[i % 4] }).ToArray();
}
