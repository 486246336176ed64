// The example host's scenes. The engine's scene files are not written: each scene is built in code, with just the objects
// the scripts look up or are handed, as blank placeholders (unit boxes, plain materials, fonts and clips).
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    private static readonly string[] effects = { "woodHole", "roofHole", "metalHole", "wallHole", "woodImpact", "metalImpact",
        "concreteImpact", "brickImpact", "glassImpact", "ceramicImpact", "genericImpact" };

    public static void Register()
    {
        Engine.scenes[0] = StartScreen;
        Engine.scenes[1] = Level1;
        Engine.scenes[3] = Level3;
        Engine.scenes[4] = Level4;
    }

    private static GameObject Obj(string name, Transform parent, Vector3 at)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = at;
        return g;
    }

    private static GameObject Box(string name, Transform parent, Vector3 at, Vector3 scale)
    {
        GameObject g = Obj(name, parent, at);
        g.transform.localScale = scale;
        g.AddComponent<BoxCollider>();
        g.AddComponent<Renderer>();
        return g;
    }

    /// <summary>A GUI element placed by its inset or offset from the screen centre.</summary>
    private static T Gui<T>(string name, GameObject parent) where T : Component, new() =>
        Obj(name, parent.transform, new Vector3(0.5f, 0.5f)).AddComponent<T>();

    private static TextMesh Label(string name, Transform parent, Vector3 at, bool button)
    {
        GameObject g = button ? Box(name, parent, at, new Vector3(1.5f, 0.4f, 0.1f)) : Obj(name, parent, at);
        if (button)
            g.AddComponent<ScreenButton>();
        else
            g.AddComponent<Renderer>();
        return g.AddComponent<TextMesh>();
    }

    private static GameObject Shape(string name, Transform parent, Vector3 scale)
    {
        GameObject g = Obj(name, parent, Vector3.zero);
        g.transform.localScale = scale;
        g.AddComponent<Renderer>();
        return g;
    }

    private static GameObject[] Targets(float size, params (string name, int value)[] kinds) => kinds.Select(k =>
    {
        GameObject g = Shape(k.name, null, new Vector3(size, size, size));
        g.AddComponent<TableObject>().value = k.value;
        g.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        g.AddComponent<BoxCollider>();
        return Engine.Prefab(g);
    }).ToArray();

    /// <summary>Levels 3 and 4 have a target for each of the six values.</summary>
    private static GameObject[] SixBands() =>
        Targets(0.6f, ("can", 10), ("cup", 20), ("bottle", 50), ("teapot2", 80), ("beer", 100), ("Barrel", 150));

    private static Font Font(string name) => new Font { name = name, material = new Material { name = name } };

    /// <summary>A trigger on layer 2 (Ignore Raycast) that removes what enters it.</summary>
    private static void Zone(Vector3 at, Vector3 size)
    {
        GameObject g = Obj("zone", null, at);
        g.transform.localScale = size;
        g.layer = 2;
        g.AddComponent<BoxCollider>().isTrigger = true;
        g.AddComponent<ShelfZone>();
    }

    private static void Lights(params string[] names)
    {
        foreach (string name in names)
            Obj(name, null, new Vector3(0f, 6f)).AddComponent<Light>().transform.localEulerAngles = new Vector3(50f, 0f);
    }

    private static void StartScreen()
    {
        Obj("Main Camera", null, Vector3.zero).AddComponent<Camera>();
        GameObject loading = Gui<GUIText>("loading", Obj("loadingScreen", null, Vector3.zero)).gameObject;
        loading.GetComponent<GUIText>().text = "Loading...";
        loading.transform.parent.gameObject.SetActive(false);
        Obj("room", null, Vector3.zero).AddComponent<StartScreen>().loadingScreen = loading.transform.parent.gameObject;
        Label("StartGame", null, new Vector3(0f, 1f, 6f), true).text = "Start";
        Label("Back", null, new Vector3(0f, -0.2f, 6f), true).text = "Back";
        Obj("Camera", null, Vector3.zero).AddComponent<GoogleMobileAdsDemoScript>();
        GameObject slider = Obj("Slider", null, new Vector3(0f, -1.5f, 9.4f));
        slider.AddComponent<BoxCollider>().size = new Vector3(2.2f, 0.4f, 0.4f);
        Slider script = slider.AddComponent<Slider>();
        script.knob = Shape("knob", slider.transform, new Vector3(0.2f, 0.3f, 0.2f)).transform;
        script.percent = Label("percent", slider.transform, new Vector3(1.6f, 0f), false);
    }

    /// <summary>What every level has; the level's StartGame is returned for its own fields.</summary>
    private static dynamic Level<T>(Vector3 eye, float wallZ, float floorY) where T : StartGame, new()
    {
        GameObject cam = Obj("Main Camera", null, eye);
        cam.AddComponent<Camera>();
        cam.AddComponent<Gyro2>();
        cam.AddComponent<JoystickCamera>();
        cam.AddComponent<MouseLook>();
        cam.transform.rotation = new Quaternion(0f, 41.08456f, 0f, 1f);

        GameObject room = Box("room", null, new Vector3(0f, 3f, wallZ), new Vector3(40f, 12f, 0.2f));
        room.AddComponent<AudioSource>();
        dynamic game = room.AddComponent<T>();
        game.normal = Font("normal");
        game.thai = Font("thai");
        game.hindi = Font("hindi");
        game.ticked = new Material { name = "ticked" };
        game.unticked = new Material { name = "unticked" };
        GameObject scored = Shape("scored", null, new Vector3(0.3f, 0.3f, 0.3f));
        scored.AddComponent<TextMesh>();
        scored.AddComponent<Score>();
        game.scored = Engine.Prefab(scored);
        Box("floor", null, new Vector3(0f, floorY, 0f), new Vector3(40f, 0.2f, 40f));
        Box("roof", null, new Vector3(0f, 8f, 0f), new Vector3(40f, 0.2f, 40f));
        Box("roomwall", null, new Vector3(12f, 3f, 0f), new Vector3(0.2f, 12f, 40f));
        Box("roomwall", null, new Vector3(-12f, 3f, 0f), new Vector3(0.2f, 12f, 40f));
        Obj("GUI Camera", null, Vector3.zero);

        GameObject shootbutton = Obj("shootbutton", null, Vector3.zero);
        Gui<GUITexture>("button", shootbutton);
        Gui<GUITexture>("buttonback", shootbutton);
        GameObject[] fx = effects.Select(e =>
        {
            GameObject g = Shape(e, null, new Vector3(0.1f, 0.1f, 0.1f));
            g.AddComponent<AudioSource>();
            g.AddComponent<ParticleSystem>();
            return Engine.Prefab(g);
        }).ToArray();
        foreach (string weapon in new[] { "revolver", "ak47" })
        {
            GameObject gun = Obj(weapon, cam.transform, new Vector3(0.3f, -0.35f, 0.8f));
            gun.AddComponent<Renderer>();
            gun.AddComponent<AudioSource>();
            Player player = gun.AddComponent<Player>();
            player.enabled = false;
            for (int i = 0; i < effects.Length; i++)
                typeof(Player).GetField(effects[i]).SetValue(player, fx[i]);
            player.shootSound = new AudioClip();
            player.loadSound = new AudioClip();
            player.mask = ~(1 << 2);
            foreach (string part in weapon == "revolver" ? new[] { "Cylinder", "hammer", "muzzle" } : new[] { "muzzle" })
                Obj(part, gun.transform, new Vector3(0f, 0.05f, 0.3f));
        }

        GameObject gui = Obj("gui", null, Vector3.zero);
        Gui<GUITexture>("pausebutton", gui).gameObject.AddComponent<PauseButton>();
        Gui<GUITexture>("crosshair", gui);
        Gui<GUIText>("points", gui);
        Gui<GUIText>("countdown", gui);
        Gui<GUIText>("time", gui);

        // The menus sit before the Main Camera and follow it.
        Transform pause = Obj("pauseGame", cam.transform, new Vector3(0f, 0f, 2f)).transform;
        Label("paused", pause, new Vector3(0f, 0.8f), false);
        Label("resume", pause, new Vector3(0f, 0.4f), true);
        Label("quit2", pause, new Vector3(0f, 0f), true);
        Label("controls", pause, new Vector3(0f, -0.4f), true);
        Label("audioon", pause, new Vector3(0f, -0.8f), true);
        Obj("audioonTex", pause, new Vector3(0.5f, -0.8f)).AddComponent<Renderer>();
        Transform end = Obj("endGame", cam.transform, new Vector3(0f, 0f, 2f)).transform;
        Label("youscored", end, new Vector3(0f, 0.8f), false);
        Label("newscore", end, new Vector3(0f, 0.4f), false).text = "New best score!";
        Label("tryagain", end, new Vector3(0f, 0f), true);
        Label("quit", end, new Vector3(0f, -0.4f), true);
        return game;
    }

    /// <summary>StartGame1's level: targets turn on the top table, and the display shows the one to shoot.</summary>
    private static void Level1()
    {
        dynamic game = Level<StartGame1>(new Vector3(0f, 1.2f, 7f), -6f, -1f);
        game.countdowntime = 10;
        game.prefabs = Targets(0.4f, ("bottle", 10), ("beer", 20), ("cup", 50), ("cup2", 80), ("teapot", 100), ("vase1", 150));
        GameObject table = Box("toptable", null, Vector3.zero, new Vector3(5f, 0.2f, 5f));
        Box("bottomtable", null, new Vector3(0f, -0.6f, 0f), new Vector3(1f, 1f, 1f));
        for (int i = 1; i <= 32; i++)
        {
            float angle = i * MathF.PI / 8f, radius = i <= 16 ? 1.2f : 2.2f;
            Obj("Spawn" + i, table.transform, new Vector3(radius * MathF.Cos(angle) / 5f, 1.5f, radius * MathF.Sin(angle) / 5f));
        }
        Obj("countdowntime", null, Vector3.zero);
        GameObject lights = Obj("lights", null, new Vector3(0f, 4f, 0f));
        for (int i = 1; i <= 16; i++)
            Obj("Point light" + i, lights.transform, new Vector3(MathF.Cos(i * MathF.PI / 8f) * 6f, 0f, MathF.Sin(i * MathF.PI / 8f) * 6f)).AddComponent<Light>();
        // The preview spot lies behind the Main Camera, and the preview camera looks back at it.
        GameObject spot = Obj("spawncamera", null, new Vector3(0f, 50f, 100f));
        spot.transform.rotation = new Quaternion(0f, 1f, 0f, 0f);
        GameObject preview = Obj("Camera", spot.transform, new Vector3(0f, 0.41f, 1.7f));
        preview.AddComponent<Camera>();
        preview.transform.rotation = new Quaternion(0f, 0f, 0f, 1f);
        GameObject gui = GameObject.Find("gui");
        foreach (string name in new[] { "display", "displayback", "baroverlay", "bar" })
            Gui<GUITexture>(name, gui);
    }

    /// <summary>StartGame2's level: two rows of shelves move past, both ways, and are removed where they leave the view.</summary>
    private static void Level3()
    {
        dynamic game = Level<StartGame2>(new Vector3(0f, 1.2f, 7f), -3f, -1f);
        game.prefabs = SixBands();
        game.shelfA = Shelf("room2shelfA", 28, 0.55f, 0.25f);
        game.shelfB = Shelf("room2shelfB", 14, 2f, 1.7f);
        Lights("DirectionalBlue", "DirectionalGreen", "DirectionalRed", "DirectionalYellow");
        Zone(new Vector3(9f, 0.55f, 0f), new Vector3(0.6f, 0.6f, 2f));
        Zone(new Vector3(-9f, 2f, 0f), new Vector3(0.6f, 0.6f, 2f));
    }

    /// <summary>A shelf 20 wide with its spawn points in a row at the given height over a board.</summary>
    private static GameObject Shelf(string name, int spawns, float row, float board)
    {
        GameObject shelf = Shape(name, null, new Vector3(20f, 1f, 1f));
        BoxCollider collider = shelf.AddComponent<BoxCollider>();
        collider.size = new Vector3(1f, 0.1f, 1f);
        collider.center = new Vector3(0f, board, 0f);
        for (int i = 1; i <= spawns; i++)
            Obj("Spawn" + i, shelf.transform, new Vector3((i - 0.5f) / spawns - 0.5f, row, 0f));
        return Engine.Prefab(shelf);
    }

    /// <summary>StartGame3's level: targets are thrown up from below the view and fall back into a trigger.</summary>
    private static void Level4()
    {
        dynamic game = Level<StartGame3>(new Vector3(0f, 1.2f, 8f), -5f, -7.5f);
        game.prefabs = SixBands();
        for (int i = 1; i <= 10; i++)
            Obj("SpawnPoint" + i, null, new Vector3(-6f + 12f * (i - 1) / 9f, -6f, 0f));
        Lights("DirectionalRed", "DirectionalGreen", "DirectionalYellow", "DirectionalBlue");
        Zone(new Vector3(0f, -9f, 0f), new Vector3(30f, 2f, 10f));
    }
}
