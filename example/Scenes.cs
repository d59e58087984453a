/*
 * Builds each game scene in code and drives its controls in place of a player. Open clears the
 * engine and hooks scene loading, so every load, including one that a script asks for, runs Build
 * on the new scene's name, and Build picks the matching builder. Each builder creates objects
 * under the names that the scripts look up, adds their components and fills their fields, using
 * the shared helpers Obj, Solid, Body and the prefab makers. Press then turns a control name into
 * the action that fits the active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The engine's part: builds each scene in code, with the objects named as the scripts look them up
/// and the fields that the scene would set, and presses its controls. Art is blank.
/// </summary>
public static class Scenes
{
    static readonly string[] SoldierControls = { "Left", "Right", "Stop", "Jump", "Attack", "Grenade" };

    /// <summary>
    /// Starts the game afresh in the named scene; each scene that is loaded later is built too.
    /// </summary>
    public static void Open(string scene)
    {
        // Reset clears the sceneLoaded event, so it has to come before the handler is added; it
        // also keeps a second Open from adding a second handler.
        Engine.Reset();
        SceneManager.sceneLoaded += (loaded, mode) => Build(loaded.name);
        // Between steps the load is carried out at once, so the scene is built before Open
        // returns.
        SceneManager.LoadScene(scene);
    }

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Menu": Menu(); break;
            case "Play": MakeButtons(null, "Single", "Local", "Back"); break;
            case "Settings": Settings(); break;
            case "Rating": Rating(); break;
            case "Single": Single(); break;
            case "Lobby": Lobby(); break;
            // Scenes with no builder of their own, such as Characters, Shop or Local, get only a
            // Back button.
            default: MakeButtons(null, "Back"); break;
        }
    }

    /// <summary>
    /// Presses the control of that name in the active scene, or sets the slider of that name to the
    /// value. False when the scene has no such control.
    /// </summary>
    public static bool Press(string name, float? value = null)
    {
        // The branches are tried in order: a slider, the menu's Update, a soldier control in
        // Single (the Soldier method of that name is invoked by reflection on Soldier_Player), a
        // virtual button in Lobby, and then a Buttons object.
        string scene = SceneManager.GetActiveScene().name;
        GameObject g = GameObject.Find(name);
        // A slider name only counts here when a value is given; without one, the name falls
        // through to the other branches.
        if (value != null && g?.GetComponent<Slider>() != null)
            g.GetComponent<Slider>().value = value.Value;
        else if (scene == "Menu" && name == "Update")
            ((Update_button)Object.FindObjectsOfType(typeof(Update_button))[0]).download();
        else if (scene == "Single" && SoldierControls.Contains(name))
            typeof(Soldier).GetMethod(name).Invoke(GameObject.Find("Soldier_Player").GetComponent<Soldier>(), null);
        else if (scene == "Lobby" && SoldierControls.Contains(name) && name != "Stop")
        {
            // The press is queued and seen by the scripts during the step that follows. The
            // release is queued for the step after that, so for exactly one step GetButtonDown is
            // true. Lobby builds no object named Stop, so pressing Stop there returns false.
            CrossPlatformInputManager.SetButtonDown(name);
            Engine.Step();
            CrossPlatformInputManager.SetButtonUp(name);
        }
        else if (g?.GetComponent<Buttons>() != null)
        {
            // Sent in the order of a real click, so a Buttons script that acts on any one of the
            // three messages is reached.
            g.SendMessage("OnMouseDown");
            g.SendMessage("OnMouseUp");
            g.SendMessage("OnMouseUpAsButton");
        }
        else
            return false;
        return true;
    }

    public static void Menu()
    {
        MakeButtons(null, "Play", "Rating", "Characters", "Shop", "Settings", "Exit");
        GameObject music = Obj("Menu_Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<NoDelete>();
        // The update prompt's two canvases are separate root objects, so it can switch between
        // them.
        Update_button prompt = Obj("Canvas").AddComponent<Update_button>();
        prompt.CanvasMenu = Obj("CanvasMenu");
        prompt.CanvasUpdate = Obj("CanvasUpdate");
        GameObject camera = Obj("Main Camera");
        // The tag is what Camera.main looks up.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Parented to the camera, at the world origin.
        GameObject background = Obj("Background", 0, 0, camera);
        background.AddComponent<SpriteRenderer>().sprite = new Sprite(new Vector3(8.89f, 5, 0));
        background.AddComponent<Render>();
    }

    public static void Settings()
    {
        Settings settings = Obj("Settings").AddComponent<Settings>();
        settings.main = new AudioMixer("Music", "Effects");
        settings.music_vol = MakeSlider("Music");
        settings.ef_vol = MakeSlider("Effects");
        MakeButtons(null, "Back");
    }

    public static void Rating()
    {
        // Adding a RectTransform replaces the plain Transform, so the offsets sit on the panel's
        // only transform.
        RectTransform rise = Obj("Rating_Panel").AddComponent<RectTransform>();
        rise.offsetMin = new Vector2(12, -300);
        rise.offsetMax = new Vector2(-12, -300);
        rise.gameObject.AddComponent<ScrollObject>().checkPos = 0;
        RectTransform fall = Obj("Exit_Panel").AddComponent<RectTransform>();
        fall.offsetMin = new Vector2(12, 0);
        fall.offsetMax = new Vector2(-12, 0);
        Exit_Scroll exit = fall.gameObject.AddComponent<Exit_Scroll>();
        exit.checkPos = -300;
        exit.speed = -5;
        MakeButtons(null, "Back");
    }

    /// <summary>
    /// The player on the left, the bot on the right, on a ground from -15 to 15 whose top is y 0, and
    /// each hazard once.
    /// </summary>
    public static void Single()
    {
        // Centre -0.5 and height 1 put the top at y 0; width 30 gives x -15 to 15.
        Solid("Ground", 0, -0.5f, 30, 1).tag = "Grounded";
        GameObject lost = Panels();
        // One grenade prefab and one explosion prefab are shared by both fighters; they differ
        // only in the names they give their copies.
        GameObject grenade = GrenadePrefab<Grenade>(), effect = Engine.Prefab(Obj("Explosion"));
        Soldier player = Fighter("Soldier_Player", -3, "Hit_Player", "Player", lost, grenade, effect);
        Soldier_Player hud = player.gameObject.AddComponent<Soldier_Player>();
        hud.HelthSlider = MakeSlider("Player_Health");
        hud.StaminaSlider = MakeSlider("Player_Stamina");
        Soldier bot = Fighter("Soldier_Bot", 3, "Hit_Bot", "Bot", lost, grenade, effect);
        Soldier_Bot brain = bot.gameObject.AddComponent<Soldier_Bot>();
        brain.Health = MakeSlider("Bot_Health");
        brain.Stamina = MakeSlider("Bot_Stamina");

        Solid("Wall_Left", -12, 1.5f, 0.5f, 3).AddComponent<Wall_Damage>();
        Solid("Wall_Right", 12, 1.5f, 0.5f, 3).AddComponent<Wall_Damage>();
        Solid("Lava", -9, -0.25f, 2, 0.5f).AddComponent<Lava>();
        Solid("Conveyor", -6, -0.25f, 2, 0.5f).AddComponent<Conveyor>();
        Solid("Bottom", 9, -0.25f, 2, 0.5f).AddComponent<Bottom>();

        // Pairs of x and y for Switch_1 to Switch_7: Switch_1 is at (-4, 4), where the Saw also
        // stands, and Switch_7 is at (6, 1). The loop count of 7 must be half the length of the
        // array.
        float[] junctions = { -4, 4, 0, 4, 4, 4, -6, 1, -2, 1, 2, 1, 6, 1 };
        for (int i = 0; i < 7; i++)
            Obj("Switch_" + (i + 1), junctions[2 * i], junctions[2 * i + 1]);
        Solid("Saw", -4, 4, 1, 1).AddComponent<Saw>();

        GameObject lazer = Solid("Lazer", 0, 6, 1, 1.5f);
        lazer.AddComponent<LineRenderer>();
        lazer.AddComponent<Lazer>();
        GameObject beam = Obj("Beam");
        beam.AddComponent<LineRenderer>();
        beam.AddComponent<Line>();

        // The stop is 0.1 high with its centre at 0.05, so it lies on the ground, from y 0 to 0.1.
        GameObject hatch = Obj("Luke", 0, 9), stop = Solid("Luke_Stop", 0, 0.05f, 1, 0.1f);
        hatch.AddComponent<Animator>();
        stop.AddComponent<Luke_Stop>();
        Luke luke = hatch.AddComponent<Luke>();
        luke.Obj = stop;
        luke.Upp = hatch;
        luke.y = 8;
        // Move is given the hatch itself to move.
        hatch.AddComponent<Move>().Obj = hatch;

        // Each BoxPrefab call makes a separate prefab, so the five fields hold five distinct
        // objects.
        Box_Spawner spawner = Obj("Box_Spawner", 14, 8).AddComponent<Box_Spawner>();
        spawner.Box_1 = BoxPrefab();
        spawner.Box_2 = BoxPrefab();
        spawner.Box_3 = BoxPrefab();
        spawner.Box_4 = BoxPrefab();
        spawner.Box_5 = BoxPrefab();
        // This platform spans x 13 to 15 and y 2.75 to 3.25; the Box_Destroy box below it spans y
        // 3.25 to 4.25, so its bottom meets the platform's top.
        Solid("Move_Box", 14, 3, 2, 0.5f).AddComponent<Move_Box>();
        // A pushed box comes to touch this one.
        Solid("Box_Destroy", 15.05f, 3.75f, 1, 1).AddComponent<Box_Destroy>();
    }

    /// <summary>
    /// Two networked players; the first is this machine's.
    /// </summary>
    public static void Lobby()
    {
        Solid("Ground", 0, -0.5f, 30, 1).tag = "Grounded";
        GameObject lost = Panels();
        GameObject grenade = GrenadePrefab<GrenadeNet>(), effect = Engine.Prefab(Obj("Explosion"));
        for (int i = 1; i <= 2; i++)
        {
            // Player_1 stands at x -3 and Player_2 at x 3.
            GameObject g = Body("Player_" + i, i == 1 ? -3 : 3);
            g.AddComponent<NetworkAnimator>();
            SoldierNet soldier = g.AddComponent<SoldierNet>();
            soldier.Lost = lost;
            soldier.grenade = grenade;
            soldier.effect = effect;
            // Gives names such as Player_1_Grenade, so the two players' copies are told apart.
            soldier.grenade_name = g.name + "_Grenade";
            soldier.effect_name = g.name + "_Effect";
            // The chained assignment gives SoldierNet and NetPlayerControl the same flag, which is
            // true only for Player_1.
            soldier.isLocalPlayer = g.AddComponent<NetPlayerControl>().isLocalPlayer = i == 1;
        }
    }

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // The position is set before parenting; SetParent keeps the world position, so x and y
        // stay world coordinates under a parent.
        g.transform.position = new Vector3(x, y, 0);
        g.transform.SetParent(parent?.transform);
        return g;
    }

    static GameObject Solid(string name, float x, float y, float width, float height)
    {
        GameObject g = Obj(name, x, y);
        // The collider is centred on the position, so x and y are the box's centre, not its
        // corner.
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return g;
    }

    static void MakeButtons(GameObject parent, params string[] names)
    {
        foreach (string name in names)
            Obj(name, 0, 0, parent).AddComponent<Buttons>();
    }

    /// <summary>
    /// A new slider starts at value 0.
    /// </summary>
    static Slider MakeSlider(string name) => Obj(name).AddComponent<Slider>();

    /// <summary>
    /// The Lost panel with Reload and Exit_Menu, the Pause button, and the Pause_Game panel with
    /// Play_Game; both panels start hidden. Returns the Lost panel.
    /// </summary>
    static GameObject Panels()
    {
        // Play_Game is a child of Pause_Game, so it is hidden and shown along with the panel.
        GameObject lost = Obj("Lost"), pause = Obj("Pause"), panel = Obj("Pause_Game");
        MakeButtons(lost, "Reload", "Exit_Menu");
        // Both buttons get the same two references, so either can show or hide the pause panel.
        foreach (GameObject g in new[] { pause, Obj("Play_Game", 0, 0, panel) })
        {
            Buttons buttons = g.AddComponent<Buttons>();
            buttons.Pause = pause;
            buttons.Pause_Game = panel;
        }
        // Hidden only after its buttons are made. While it is hidden, Reload and Exit_Menu are
        // inactive in the hierarchy, and GameObject.Find skips them.
        lost.SetActive(false);
        panel.SetActive(false);
        return lost;
    }

    static GameObject Body(string name, float x)
    {
        // A 1 by 2 box centred at y 1 spans y 0 to 2, so it stands on the ground's top.
        GameObject g = Solid(name, x, 1, 1, 2);
        g.tag = "Player";
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Animator>();
        return g;
    }

    /// <summary>
    /// A soldier whose sword is a child on the side it faces: left at a positive x scale.
    /// </summary>
    static Soldier Fighter(string name, float x, string sword, string prefix, GameObject lost, GameObject grenade, GameObject effect)
    {
        // The sword sits 0.7 to the left at body height. Flipping the body's x scale to negative
        // mirrors it to x + 0.7.
        GameObject g = Body(name, x), blade = Obj(sword, x - 0.7f, 1, g);
        blade.AddComponent<PolygonCollider2D>().size = new Vector2(0.8f, 0.4f);
        // Both swords get Hit_Player, the bot's included.
        blade.AddComponent<Hit_Player>();
        Soldier soldier = g.AddComponent<Soldier>();
        soldier.Speed = 0.05f;
        soldier.Lost = lost;
        soldier.grenade = grenade;
        soldier.effect = effect;
        // With prefix Player this gives Player_Grenade and Player_Effect.
        soldier.grenade_name = prefix + "_Grenade";
        soldier.effect_name = prefix + "_Effect";
        return soldier;
    }

    static GameObject GrenadePrefab<T>() where T : Component, new()
    {
        // As a prefab, the 0.3 by 0.3 grenade is never run itself; only its copies are. T is
        // Grenade in Single and GrenadeNet in Lobby.
        GameObject g = Engine.Prefab(Solid("Grenade", 0, 0, 0.3f, 0.3f));
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<T>();
        return g;
    }

    static GameObject BoxPrefab()
    {
        // Each call makes a new prefab named Box, tagged Box.
        GameObject g = Engine.Prefab(Solid("Box", 0, 0, 1, 1));
        g.tag = "Box";
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Box>();
        return g;
    }
}
