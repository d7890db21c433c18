// The host's part of the engine: the build list with the code that builds each scene (as the
// Unity scenes would, art and sounds as blank placeholders with names), then typed commands, each
// followed by a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds and drives the game without a window. Start hands the engine a build list whose entries
/// each run Common and then one scene builder, loads entry 0 and runs a frame. Main then passes
/// each console line to Command until the game asks to quit, input ends or the line is "quit".
/// Command turns a line into input values, a button press, a touch or a scene load, then runs a
/// frame, plus one more if that frame opened a scene. The scene builders make objects through the
/// Make helpers and set the scripts' fields directly, all on the engine's static state, so Start
/// must come before any Command.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame; the wait command turns its seconds into a count of frames of this length.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Common gives every scene one Sound per name here, each with a clip of the same name and
    /// volume and pitch 1.
    /// </summary>
    private static readonly string[] SoundNames = { "ButtonClicked", "LevelStart", "LevelWon", "StarSparkle", "GravityUp", "GravityDown", "CoinCollected", "Crystal", "KillerHit", "PlankHit", "BouncyPlankHit", "HatPortal" };

    public static void Main()
    {
        Start();
        string line;
        // Application.quitRequested is checked before reading, so a Quit caused by the last
        // command ends the loop without waiting for another line; null from ReadLine means input
        // has ended.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
        }
    }

    /// <summary>Gives the engine the build list and opens the menu.</summary>
    public static void Start()
    {
        // Engine.Reset drops every object, kept ones too, and clears saved prefs and input, so
        // Start can be called again to begin a fresh game.
        Engine.Reset();
        // Build indexes follow this order: 0 is Menu, 1 to 50 the levels, 51 Settings, 52 and 53
        // the two selection pages, 54 GameEnd.
        var scenes = new List<(string path, Action create)> { ("Menu", Menu) };
        for (int level = 1; level <= 50; level++)
        {
            // A for loop has one variable for all passes, so without this copy every lambda would
            // read its final value, 51, and build Level(51).
            int number = level;
            scenes.Add(("Level " + number, () => Level(number)));
        }
        scenes.Add(("Settings", Settings));
        scenes.Add(("LevelSelection 1", () => LevelSelectionPage(1)));
        // Each page makes 25 buttons from its first level, so the pages hold levels 1–25 and
        // 26–50.
        scenes.Add(("LevelSelection 2", () => LevelSelectionPage(26)));
        scenes.Add(("GameEnd", GameEnd));
        // Each entry gets a full asset path, such as "Assets/Scenes/Level 3.unity", and builds
        // Common's objects before the scene's own.
        SceneManager.buildList = scenes.Select(s => ("Assets/Scenes/" + s.path + ".unity", (Action)(() => { Common(); s.create(); }))).ToList();
        // Load builds the menu and runs Awake and OnEnable; Start runs only in the frame that
        // follows.
        Engine.Load(0);
        Engine.Frame(FrameTime);
    }

    /// <summary>Runs one typed command, then a frame.</summary>
    public static void Command(string line)
    {
        // RemoveEmptyEntries makes runs of spaces count as one; an empty line has no first word,
        // so the switch sees null and reports it as unknown.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The words after the command, joined by single spaces, so names such as "Level 3" can be
        // clicked.
        string rest = string.Join(" ", words.Skip(1));
        // Invariant culture makes "1.5" parse the same on any machine; a missing word throws
        // IndexOutOfRangeException and bad text FormatException, both reported by the catch below.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // Only active objects are found, so objects under an inactive parent can't be named here.
        GameObject Active(string name) => GameObject.Find(name) ?? throw new ArgumentException("No active object named " + name);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click":
                    // A Button is matched by its object's name; objects without one give null and
                    // are skipped. Its listeners run at once, with no check of where the mouse is.
                    Button button = Engine.Active().Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b?.name == rest);
                    (button ?? throw new ArgumentException("No active button named " + rest)).onClick.Invoke();
                    break;
                // key, mouse, press and release only set Input; the frame at the end of Command
                // reads them and then clears all but the mouse position.
                case "key":
                    Input.keyDown = rest;
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                    break;
                case "press":
                    Input.mouseDown = true;
                    break;
                case "release":
                    Input.mouseUp = true;
                    break;
                case "drag":
                    // Slot numbers start at 1; the slot's first child holds the InventoryButton,
                    // matching the Slot > Button prefab built in Level. A number past the end
                    // throws ArgumentOutOfRangeException, an ArgumentException, so it is reported.
                    var slot = Active("Inventory").transform.GetChild((int)Number(1) - 1).GetChild(0).GetComponent<InventoryButton>();
                    slot.OnBeginDrag(new PointerEventData());
                    // The whole drag happens before the frame, with the mouse moved between begin
                    // and drag, so OnDrag and OnEndDrag see the drop point.
                    Input.mousePosition = new Vector3(Number(2), Number(3), 0);
                    slot.OnDrag(new PointerEventData());
                    slot.OnEndDrag(new PointerEventData());
                    break;
                case "hit":
                    // Both objects must be active; Touch chooses trigger or collision calls from
                    // their colliders.
                    Engine.Touch(Active(words[1]), Active(words[2]));
                    break;
                case "wait":
                    // The loop starts at 1 because the frame after the switch makes the last one:
                    // wait 1 runs 49 frames here and one after, 50 in all, one second.
                    for (int i = 1; i < Math.Round(Number(1) / FrameTime); i++)
                    {
                        Engine.Frame(FrameTime);
                    }
                    break;
                case "load":
                    SceneManager.LoadScene((int)Number(1));
                    break;
                case "show":
                    Show();
                    break;
                // Unknown commands return before the frame, so no time passes.
                default:
                    Console.WriteLine("Unknown command: " + line);
                    return;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(e.Message);
            return;
        }
        // A scene that opens is shown to the player only after its first frame.
        if (Engine.Frame(FrameTime))
        {
            // This extra frame is where the new scene's scripts get Start and their first Update,
            // so the next command meets a running scene; a scene loaded by this second frame is
            // built but gets no frame until the next command.
            Engine.Frame(FrameTime);
        }
    }

    private static void Show()
    {
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject o in Engine.Active())
        {
            Vector3 p = o.transform.position;
            string text = o.GetComponent<Text>()?.text;
            // C#'s % keeps the sign, so the angle is brought into 0–360: −90 gives (−90 + 360) %
            // 360 = 270. Positions show up to two decimals; only objects with a Text show it in
            // quotes.
            Console.WriteLine(FormattableString.Invariant($"  {o.name} ({p.x:0.##}, {p.y:0.##}) {(o.transform.rotation.eulerAngles.z % 360 + 360) % 360:0.#}°{(text == null ? "" : " \"" + text + "\"")}"));
        }
    }

    /// <summary>
    /// x and y are world coordinates even under a parent, because Transform turns a set position
    /// into one relative to the parent.
    /// </summary>
    private static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// Builders run while the engine is loading, so the component gets no Awake here; Load wakes
    /// the scene's objects after the builder ends.
    /// </summary>
    private static T Make<T>(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null) where T : Component, new()
    {
        return Make(name, x, y, tag, parent).AddComponent<T>();
    }

    private static Text Label(string name, string text, Transform parent = null)
    {
        Text label = Make<Text>(name, parent: parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// With a null onClick no listener is added, as for the level selection buttons.
    /// </summary>
    private static GameObject Button(string name, Action onClick, string tag = "Untagged")
    {
        Button button = Make<Button>(name, tag: tag);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button.gameObject;
    }

    /// <summary>
    /// The collider is a width by height box centred on the object, which Raycast tests the mouse
    /// against; trigger decides whether hit gives trigger or collision calls.
    /// </summary>
    private static Collider2D Body(string name, float x, float y, string tag, bool trigger = false, float width = 1, float height = 1)
    {
        Collider2D body = Make<Collider2D>(name, x, y, tag);
        body.isTrigger = trigger;
        body.size = new Vector2(width, height);
        return body;
    }

    private static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>In every scene: the camera, the AudioManager with all sounds, and the soundtrack.</summary>
    private static void Common()
    {
        // The MainCamera tag is how Camera.main finds this camera.
        Make<Camera>("Main Camera", tag: "MainCamera");
        AudioSource music = Make<Soundtrack>("Soundtrack").gameObject.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "Soundtrack" };
        // playOnAwake makes the AudioSource play, and print the soundtrack, when the scene wakes.
        music.loop = music.playOnAwake = true;
        AudioManager manager = Make<AudioManager>("AudioManager");
        manager.FixedSoundtrack = music;
        manager.sounds = SoundNames.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1, pitch = 1 }).ToArray();
    }

    private static void Menu()
    {
        StartLevel start = Make<StartLevel>("StartLevel");
        start.PortalPuzzle = Label("PortalPuzzle", "");
        start.PlayButton = Button("Play", start.PlayButtonClicked).GetComponent<Button>();
        Button("LevelSelection", start.LevelSelectionClicked);
        Button("Settings", start.SettingsClicked);
        start.ResetButton = Button("Reset", () => start.ResetClicked(0)).GetComponent<Button>();
        Button("FinishAll", () => start.FinishedEveryLevelClicked(0));
        Button("Quit", start.QuitClicked);
    }

    /// <summary>One layout serves all 50 levels.</summary>
    private static void Level(int number)
    {
        PlayingManager manager = Make<PlayingManager>("PlayingManager");
        manager.LevelNumberText = Label("LevelNumberText", "");
        manager.UIstar1 = Make("Star1");
        manager.UIstar2 = Make("Star2");
        manager.UIstar3 = Make("Star3");
        // 52 is the build index of the first level selection page in the list Start makes.
        manager.menuLevel = 52;
        Button("Play", manager.PlayButtonClicked);
        Button("GravityUp", manager.GravityUpButtonClicked);
        Button("GravityDown", manager.GravityDownButtonClicked);
        Button("Replay", manager.ReplayButtonClicked, "UIfromMaster");
        Button("Continue", manager.ContinueButtonClicked, "UIfromMaster");
        Button("Home", manager.HomeButtonClicked, "UIfromMaster");

        // The ball starts where the StartPortal is, at (0, 4).
        GameObject ball = Body("Ball", 0, 4, "Ball").gameObject;
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<PlayerController>();
        ball.AddComponent<BallGravity>();
        ball.AddComponent<BallAppear>();
        Body("StartPortal", 0, 4, "StartPortal", true);
        Body("Coin", 2, 2, "Coin", true);
        Body("Crystal", -2, 2, "Crystal", true);
        Body("GoalPortal", 0, -4, "GoalPortal", true);
        Body("Killer", 4, -2, "Killer", true);
        // A strip 40 wide and 4 tall, centred at y −12, well below the other bodies.
        Body("OutOfBounds", 0, -12, "OutOfBounds", true, 40, 4);
        Piece("Plank", 0, 0);
        Body("Platform", -3, -3, "Platform", false, 3, 0.5f);
        Body("BouncingPlank", 3, -3, "BouncingPlank", false, 3, 0.5f);
        Portal portal = Body("PortalIn", -4, 0, "Untagged").gameObject.AddComponent<Portal>();
        portal.Ball = ball;
        portal.PortalOut = Body("PortalOut", 4, 3, "Untagged").gameObject;
        Make<Rotation>("Windmill", 0, 6).ZDegreesPerSecond = 90;
        ParticleTest sparkles = Make<ParticleTest>("Sparkles");
        sparkles.particleSystemTest = sparkles.gameObject.AddComponent<ParticleSystem>();

        // plank appears twice in the list as the same object, so both entries share one item.
        InventoryItemScriptableObject plank = Item("Plank"), longPlank = Item("LongPlank");
        Make<InventoryItemsHolder>("InventoryItemsHolder").inventoryItems = new List<InventoryItemScriptableObject> { plank, plank, longPlank };
        GameObject slot = Make("Slot");
        GameObject button = Make("Button", parent: slot.transform);
        button.AddComponent<Image>();
        button.AddComponent<InventoryButton>();
        Make<Image>("Icon", parent: button.transform);
        Label("Count", "", button.transform);
        // MakePrefab takes the slot and its children out of the scene before Load wakes it, so
        // only copies made from it ever run.
        Engine.MakePrefab(slot);
        Make<Inventory>("Inventory").slotPrefab = slot;
    }

    /// <summary>A movable plank with its rotation handle at its top.</summary>
    private static GameObject Piece(string name, float x, float y)
    {
        // 0.5 wide and 3 tall; the handle sits 1.5 above the centre, on the top edge, and as a
        // child moves and turns with the plank.
        GameObject piece = Body(name, x, y, "MovableObject", false, 0.5f, 3).gameObject;
        piece.AddComponent<MoveObjectWithMouse>();
        Collider2D handle = Make<Collider2D>("Handle", x, y + 1.5f, "Handle", piece.transform);
        handle.isTrigger = true;
        handle.gameObject.AddComponent<RotationWithHandle>();
        return piece;
    }

    private static InventoryItemScriptableObject Item(string name)
    {
        var item = ScriptableObject.CreateInstance<InventoryItemScriptableObject>();
        item.name = name;
        item.sprite = Art(name);
        // Piece puts the plank in the scene, and MakePrefab at once takes it out again, so it is
        // never woken and only its copies appear.
        item.prefab = Piece(name, 0, 0);
        Engine.MakePrefab(item.prefab);
        return item;
    }

    private static void Settings()
    {
        SettingsManager settings = Make<SettingsManager>("SettingsManager");
        settings.AllMuted = Art("AllMuted");
        settings.AllLoud = Art("AllLoud");
        settings.SoundtrackMuted = Art("SoundtrackMuted");
        settings.SoundtrackLoud = Art("SoundtrackLoud");
        settings.starsProgress = Label("Progress", "Fortschritt: ");
        settings.Soundtrack = Button("Soundtrack", settings.SoundtrackClicked);
        settings.Soundtrack.AddComponent<Image>();
        settings.AllSounds = Button("AllSounds", settings.MuteSoundsClicked);
        settings.AllSounds.AddComponent<Image>();
        settings.Reset = Button("Reset", settings.ResetGame);
        Button("Website", settings.OpenWebsite);
        Button("Home", settings.HomeClicked);
        Button("LevelMenu", settings.LevelMenuClicked);
        Button("FinishAll", () => settings.FinishedEveryLevelClicked(0));
    }

    private static void LevelSelectionPage(int firstLevel)
    {
        LevelSelection selection = Make<LevelSelection>("LevelSelection");
        // 25 buttons tagged Levels, each with a Text child showing its number and three star
        // images.
        for (int level = firstLevel; level < firstLevel + 25; level++)
        {
            Transform button = Button("Level " + level, null, "Levels").transform;
            Label("Text", level.ToString(), button);
            Make<Image>("Star1", parent: button);
            Make<Image>("Star2", parent: button);
            Make<Image>("Star3", parent: button);
        }
        Button("Home", selection.HomeButtonClicked);
        Button("Previous", selection.Previous);
        Button("Next", selection.Next);
    }

    private static void GameEnd()
    {
        Make<GameEndManager>("GameEndManager").Gratulation = Label("Gratulation", "Du hast das Spiel mit ");
        // GameEnd uses 3D Colliders, so a hit between Cube and LevelEnd sends OnCollisionEnter
        // with a Collision rather than the 2D calls.
        Make<Collider>("Cube").gameObject.AddComponent<GameEnd>();
        Make<Collider>("LevelEnd", 0, -5, "Levelend");
    }
}
