// The scenes the game loads by name, built in code from the game's own components with their
// serialized fields set as a scene file would: Unity's part, nothing more. Art is left out.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every scene builder below shares the clips made once here, in the static initializer. A clip is
/// mono at 44100 Hz, so its length in seconds comes back from the sample count: the 60 s tracks
/// have 2,646,000 samples and the 0.1 s click has 4,410.
/// </summary>
public static class Scenes
{
    static readonly AudioClip menuMusic = Clip("Menu Music", 60f);
    static readonly AudioClip levelMusic = Clip("Level Music", 60f);
    static readonly AudioClip click = Clip("Click", 0.1f);
    static readonly AudioClip keyOn = Clip("Key On", 0.5f);
    static readonly AudioClip growl = Clip("Growl", 3f);

    public static void Register()
    {
        // Each builder is stored under the name that SceneManager and Program use. Only the two
        // maps pass a next level: Map 1 leads to Map 2, and Map 2 leads to Credits.
        Host.Register("Menu", Menu);
        Host.Register("Map Selection", MapSelection);
        Host.Register("Map 1", () => Level("Map 1", "Map 2"));
        Host.Register("Map 2", () => Level("Map 2", "Credits"));
        // Credits gets only what Begin builds, the audio pool, GameScene and Loading, so its root
        // is switched on here with nothing added.
        Host.Register("Credits", () => Begin("Credits", string.Empty, menuMusic).gameObject.SetActive(true));
        Host.Register("Level Editor", LevelEditor);
    }

    /// <summary>
    /// Loads a scene as the game's first one, running frames until it is there.
    /// </summary>
    public static void Load(string scene)
    {
        // There is no timeout: frames run until the operation reports done, and only then does
        // Program print the first state.
        AsyncOperation op = SceneManager.LoadSceneAsync(scene);
        while (!op.isDone)
        {
            Host.Frame();
        }
    }

    static AudioClip Clip(string name, float seconds)
    {
        // The cast truncates, so a length that is not a whole number of samples loses its
        // fraction.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static GameObject Node(string name, Transform parent, bool active = true)
    {
        // Every node gets a RectTransform. SetParent with false keeps the local values, so a node
        // starts at its parent's origin until a position is set.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        // AddComponent runs first, and on an active object it hands a script to Host.Wake before
        // Host.Set fills the fields given as name, value pairs. That is why nodes whose scripts
        // need their fields at wake-up are built inactive.
        return Host.Set(go.AddComponent<T>(), fields);
    }

    static T Panel<T>(string name, Transform parent, params object[] fields) where T : Panel
    {
        // A panel's node starts inactive so its fields, a 0.5 s duration and a CanvasGroup on the
        // same object, are in place before it wakes. Each caller decides which panels to switch
        // on.
        GameObject go = Node(name, parent, false);
        return Host.Set(Add<T>(go, fields), "duration", 0.5f, "_canvasGroup", go.AddComponent<CanvasGroup>());
    }

    static ButtonUI Button(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        Image icon = Node("Icon", go.transform).AddComponent<Image>();
        // Each button carries a Button, an Image on a child named Icon, and the shared click clip.
        // Program finds a button by its GameObject name.
        return Add<ButtonUI>(go, "buttonComponent", go.AddComponent<Button>(), "icon", icon, "clip", click);
    }

    static SliderUI Slider(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        return Add<SliderUI>(go, "_component", go.AddComponent<Slider>());
    }

    public static Settings Settings(Transform parent)
    {
        // The panel is built with _autoFadeIn set. Its close button and four sliders are added
        // under it while it is still inactive.
        Settings settings = Panel<Settings>("Settings", parent, "_autoFadeIn", true);
        Transform t = settings.transform;
        // The field names passed here must match the class's field names exactly, since they are
        // set by name.
        return Host.Set(settings, "_close", Button("Close Settings", t), "_music", Slider("Music", t), "_sfx", Slider("SFX", t),
            "_sensitiviyX", Slider("Sensitivity X", t), "_sensitiviyY", Slider("Sensitivity Y", t));
    }

    /// <summary>
    /// What every scene has: the audio pool (a root of its own, kept across scenes), GameScene and
    /// Loading. The scene's root comes back inactive, to be filled and then activated.
    /// </summary>
    static Transform Begin(string scene, string next, AudioClip music)
    {
        // The pool is a separate root. It stays inactive until AudioSystem has its start amount,
        // original and parents.
        var audio = new GameObject("Audio System");
        audio.SetActive(false);
        // Prefabs stays inactive, so the Audio Point original never runs itself. Only copies made
        // from it do.
        GameObject prefabs = Node("Prefabs", audio.transform, false);
        GameObject point = Node("Audio Point", prefabs.transform);
        Add<AudioPoint>(point, "_source", point.AddComponent<AudioSource>());
        // The pool starts with 4 points. Music and sound effects get separate parents.
        Add<AudioSystem>(audio, "startAmount", 4, "original", point, "musicParent", Node("Music Points", audio.transform).transform,
            "sfxParent", Node("SFX Points", audio.transform).transform);
        audio.SetActive(true);

        var root = new GameObject(scene);
        // The root is handed back inactive. Each builder adds its scene's objects and then
        // activates it as the last step, so its scripts see a complete scene.
        root.SetActive(false);
        Loading loading = Panel<Loading>("Loading", root.transform);
        Host.Set(loading, "_bar", Node("Bar", loading.transform).AddComponent<Image>());
        // GameScene receives the scene's own name as its active level and the name to go to next.
        // An empty next means no following level.
        Add<GameScene>(Node("Game Scene", root.transform), "_music", music, "_loading", loading, "_activeLevel", scene, "_nextLevel", next);
        return root.transform;
    }

    static void Menu()
    {
        Transform root = Begin("Menu", string.Empty, menuMusic);
        // Settings is created inactive and is only referenced by the menu, which opens it.
        Settings settings = Settings(root);

        Menu menu = Panel<Menu>("Main Menu", root);
        GameObject title = Node("Title", menu.transform);
        Host.Set(menu, "_titleTransform", title.transform, "_title", title.AddComponent<Text>(), "_settingsButtons", Button("Settings Button", menu.transform),
            "_play", Button("Play", menu.transform), "_settings", settings);
        // Only the main menu is switched on; the settings and news panels stay hidden.
        menu.gameObject.SetActive(true);

        NotificationsPanel panel = Panel<NotificationsPanel>("News", root);
        Host.Set(panel, "_close", Button("Close News", panel.transform));
        // This builds two entries. Their notification names have no space ("News1", "News2"),
        // while their node names do ("News 1").
        for (int i = 1; i <= 2; i++)
        {
            GameObject entry = Node("News " + i, panel.transform);
            Add<NotificationElement>(entry, "_link", "https://example.com/news/" + i, "_notificationName", "News" + i,
                "_newImage", Node("New", entry.transform).AddComponent<Image>(), "_button", Button("Read " + i, entry.transform));
        }
        // The badge node is active, so Notifications wakes when the root is switched on, with its
        // panel already assigned.
        GameObject badge = Node("Notifications", root);
        Add<Notifications>(badge, "_circle", Node("Circle", badge.transform).AddComponent<Image>(), "_text", badge.AddComponent<Text>(),
            "_button", Button("Notifications Button", badge.transform), "_panel", panel);

        GameObject label = Node("Label", root);
        // Both language strings are given; TextUI picks between them.
        Add<TextUI>(label, "textComponent", label.AddComponent<Text>(), "englishContent", "Find the keys", "spanishContent", "Encuentra las llaves");

        root.gameObject.SetActive(true);
    }

    static void MapSelection()
    {
        Transform root = Begin("Map Selection", string.Empty, menuMusic);
        Settings settings = Settings(root);

        // _settings is set when the component is added and the settings button right after. Both
        // happen before the panel is activated further down.
        MapSelection selection = Panel<MapSelection>("Maps", root, "_settings", settings);
        Host.Set(selection, "_settingsButtons", Button("Settings Button", selection.transform));
        foreach (string map in new[] { "Map 1", "Map 2" })
        {
            ButtonUI button = Button(map, selection.transform);
            // MapButton goes on the same GameObject as the ButtonUI, which carries the map's name.
            // So "click Map 1" in Program finds that button.
            Add<MapButton>(button.gameObject, "_text", Node("Text", button.transform).AddComponent<Text>(), "_button", button);
        }
        selection.gameObject.SetActive(true);

        root.gameObject.SetActive(true);
    }

    static Joystick Stick(string name, Transform parent, Camera ui, float x, Joystick.Direction direction)
    {
        GameObject go = Node(name, parent);
        GameObject bottom = Node("Base", go.transform);
        // The base is placed at screen point (x, 150), 10 units in front of the UI camera. That is
        // the same 10 as the canvas's plane distance below.
        bottom.transform.position = ui.ScreenToWorldPoint(new Vector3(x, 150f, 10f));
        GameObject top = Node("Knob", bottom.transform);
        // The fields are set after AddComponent on an active node, because only the HUD's parent
        // canvas is inactive at this point.
        return Add<Joystick>(go, "distance", 1f, "treshold", 2f, "top", top.transform, "bottom", bottom.transform,
            "canvasGroup", go.AddComponent<CanvasGroup>(), "direction", direction);
    }

    /// <summary>
    /// A level: a floor, the player facing two keys ahead, one monster with two spawn points, the
    /// HUD with its sticks and buttons, and the pause, death and escape panels.
    /// </summary>
    static void Level(string scene, string next)
    {
        Transform root = Begin(scene, next, levelMusic);

        GameObject floor = Node("Floor", root);
        // Centre -0.5 and height 1 put the top of the 100 by 100 floor at y = 0.
        Add<BoxCollider>(floor, "center", new Vector3(0f, -0.5f, 0f), "size", new Vector3(100f, 1f, 100f));

        GameObject uiCamera = Node("UI Camera", root);
        Camera ui = uiCamera.AddComponent<Camera>();
        Add<CameraUI>(uiCamera, "_component", ui);

        // The canvas is inactive until the HUD, the three panels and UI's fields are all in place.
        // It is switched on a few lines below.
        GameObject canvas = Node("Canvas", root, false);
        Transform c = canvas.transform;
        GameObject hud = Node("HUD", c);
        Image damage = Node("Damage", hud.transform).AddComponent<Image>();
        // Alpha 0 makes the damage image fully clear at the start. Program reports this alpha as
        // "hud alpha".
        damage.color = new Color(0f, 0f, 0f, 0f);
        // The left stick, at screen x 150, moves in XZ. The right stick, at x 650, moves in XY.
        MainPanel main = Add<MainPanel>(hud, "_pause", Button("Pause", hud.transform), "_objectKey", Node("Key Count", hud.transform).AddComponent<Text>(),
            "_action", Button("Action", hud.transform), "_joystickLeft", Stick("Left Stick", hud.transform, ui, 150f, Joystick.Direction.XZ),
            "_joystickRight", Stick("Right Stick", hud.transform, ui, 650f, Joystick.Direction.XY), "_hud", damage);
        PausePanel pause = Panel<PausePanel>("Pause Panel", c);
        Host.Set(pause, "_resume", Button("Resume", pause.transform), "_menu", Button("Menu", pause.transform), "_restart", Button("Restart", pause.transform));
        DeathPanel death = Panel<DeathPanel>("Death Panel", c);
        Host.Set(death, "_retry", Button("Retry", death.transform), "_menu", Button("Menu", death.transform));
        EscapePanel escape = Panel<EscapePanel>("Escape Panel", c);
        Host.Set(escape, "_continue", Button("Continue", escape.transform), "_menu", Button("Menu", escape.transform));
        Add<UI>(canvas, "_canvas", Host.Set(canvas.AddComponent<Canvas>(), "planeDistance", 10f), "_mainPanel", main, "_pausePanel", pause,
            "_deathPanel", death, "_escapedPanel", escape, "_messageGroup", Node("Message", c).AddComponent<CanvasGroup>());
        canvas.SetActive(true);

        GameObject fx = Node("FX", root);
        Add<FX>(fx, "_dust", Node("Dust", fx.transform).AddComponent<ParticleSystem>());

        // The key template sits under an inactive node, so it never acts itself.
        GameObject prefabs = Node("Prefabs", root, false);
        GameObject key = Node("Key", prefabs.transform);
        Add<BoxCollider>(key, "size", new Vector3(0.5f, 0.5f, 0.5f));
        // The same clip serves for both on and off.
        Add<ObjectKey>(key, "particles", Node("Sparks", key.transform).AddComponent<ParticleSystem>(), "onSFX", keyOn, "offSFX", keyOn);
        // The manager's node is inactive so both points are added before it wakes. The points lie
        // 2 and 3 units ahead at height 1.6 and face -z, back toward the player.
        ObjectKeyManager keys = Add<ObjectKeyManager>(Node("Keys", root, false), "_numOfKeys", 2, "_objKeyPrefab", key.GetComponent<ObjectKey>());
        keys.AddPoint(new Vector3(0f, 1.6f, 2f), new Vector3(0f, 0f, -1f));
        keys.AddPoint(new Vector3(0f, 1.6f, 3f), new Vector3(0f, 0f, -1f));
        keys.gameObject.SetActive(true);

        GameObject player = Node("Player", root);
        // Standing at y 1 with the head 0.6 above it puts the camera at y 1.6, level with the
        // keys.
        player.transform.position = new Vector3(0f, 1f, 0f);
        GameObject head = Node("Head", player.transform);
        head.transform.localPosition = new Vector3(0f, 0.6f, 0f);
        GameObject eye = Node("Main Camera", head.transform);
        Add<CameraMain>(eye, "_component", eye.AddComponent<Camera>());
        // A mask of ~0 includes every layer.
        Add<Player>(player, "_gravity", 9.8f, "_characterController", player.AddComponent<CharacterController>(), "_speed", new Vector3(3f, 5f, 3f),
            "_health", 100f, "_light", Node("Flashlight", eye.transform).AddComponent<Light>(), "_hitMask", (LayerMask)~0, "head", head.transform);

        // The monster is built inactive. It is the one entry of _monsters, and its spawn points
        // are (8, 0, 8) and (-8, 0, 8).
        GameObject monster = Node("Monster", root, false);
        Add<BoxCollider>(monster, "center", new Vector3(0f, 1f, 0f), "size", new Vector3(1f, 2f, 1f));
        GameObject monsterEye = Node("Eye", monster.transform);
        monsterEye.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        Monster m = Add<Monster>(monster, "_idSpeed", 0.5f, "_eyePoint", monsterEye.transform, "_nav", monster.AddComponent<NavMeshAgent>(),
            "_particles", Node("Smoke", monster.transform).AddComponent<ParticleSystem>(), "_clip", growl, "_animator", monster.AddComponent<Animator>(),
            "_attack", 10f, "_attackTime", 1f);
        Transform[] points = { Node("Spawn 1", root).transform, Node("Spawn 2", root).transform };
        points[0].position = new Vector3(8f, 0f, 8f);
        points[1].position = new Vector3(-8f, 0f, 8f);
        // The spawn time is 5.
        Add<MonsterManager>(Node("Monsters", root), "_spawnTime", 5f, "_monsters", new[] { m }, "_spawnpoints", points);

        root.gameObject.SetActive(true);
    }

    /// <summary>
    /// The grid editor: its camera looking at the grid, and one block prefab to place beside a
    /// second spawnable that is switched off.
    /// </summary>
    static void LevelEditor()
    {
        Transform root = Begin("Level Editor", string.Empty, menuMusic);
        GameObject eye = Node("Editor Camera", root);
        // The camera stands 10 back and 5 up and to the side of the origin.
        eye.transform.position = new Vector3(5f, 5f, -10f);
        Add<CameraMain>(eye, "_component", eye.AddComponent<Camera>());

        GameObject prefabs = Node("Prefabs", root, false);
        GameObject block = Node("Block", prefabs.transform);
        block.AddComponent<BoxCollider>();
        // Pillar is marked inactive, so only Block is available to place.
        Spawnable[] spawnables = { new Spawnable { gameObject = block }, new Spawnable { active = false, gameObject = Node("Pillar", prefabs.transform) } };
        // Placed objects turn in 90 degree steps about y, and block hits are tested against every
        // layer.
        Add<LevelEditor>(Node("Editor", root), "spawnables", spawnables, "_line", new Material(), "_blockMask", (LayerMask)~0,
            "_objectRotation", new Vector3(0f, 90f, 0f));

        root.gameObject.SetActive(true);
    }
}
