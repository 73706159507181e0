// The start: does the host's part. It builds in code what the two scenes would hold, feeds typed
// commands to the buttons and input axes, runs the stand-in's frame loop and prints a status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    // Scene 1's parts that the status line reads; set each time the scene is built.
    public static GameManagement game;
    public static PlayerController player;
    public static CameraController view;
    public static ClockSpawner spawner;
    public static EnemieMove patrolX;
    public static EnemieMove2 patrolY;
    public static TargetMove chaser;
    public static List<GameObject> portals;
    public static GameObject gameOver, zerou;

    public static void Main()
    {
        // Prints the menu's status once, then runs one command per input line until the input ends
        // or a command reports that the program should quit.
        Console.WriteLine(Start());
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
    }

    /// <summary>Registers the scenes and loads scene 0, as the program's start would.</summary>
    public static string Start()
    {
        // Makes the float parsing of typed commands read '.' as the decimal point, and keeps the
        // status numbers in the same form on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Engine.Frame skips FixedUpdate and physics while timeScale is 0, and deltaTime is 0.02 s
        // times this value, so a fresh start must not inherit a paused scale.
        Time.timeScale = 1;
        SceneManager.scenes[0] = Menu;
        SceneManager.scenes[1] = Game;
        // LoadScene only marks scene 0 as pending; the first frame builds it at its end, and the
        // second frame runs the new behaviours' Start.
        SceneManager.LoadScene(0);
        Frames(2);
        return Status();
    }

    /// <summary>Runs one typed command and prints the status; false once the program should end.</summary>
    public static bool Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Find also looks at inactive objects, so in scene 1 it returns the inactive
        // SceneController built in Game.
        var scene = Find<SceneController>();
        var gm = Find<GameManagement>();
        // In the menu scene gm is null, so "pause" and "unpause" fall through to null and then to
        // the help text.
        Action button = line.Trim() switch
        {
            "play" => scene.ComecaJogo,
            "menu" => scene.ComecaMenu,
            "quit" => scene.exitGame,
            "pause" when gm != null => gm.Pause,
            "unpause" when gm != null => gm.Unpause,
            _ => null
        };
        if (button != null)
        {
            // The click's frame, at whose end a scene load takes effect, and the next, where Start runs.
            button();
            Frames(2);
        }
        else if (line.Trim() == "gizmos")
            Engine.Broadcast("OnDrawGizmos");
        else if (words.Length == 3 && float.TryParse(words[0], out var h) && float.TryParse(words[1], out var v) && int.TryParse(words[2], out var n))
        {
            Input.SetAxis("Horizontal", h);
            Input.SetAxis("Vertical", v);
            Frames(n);
            // Resets the axes so they are not still held during later commands.
            Input.SetAxis("Horizontal", 0);
            Input.SetAxis("Vertical", 0);
        }
        else
            Console.WriteLine("commands: H V N (hold the axes N frames), play, menu, quit, pause, unpause, gizmos");
        Console.WriteLine(Status());
        // Returns false once Application.Quit has set quitRequested, which ends Main's loop.
        return !Application.quitRequested;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    public static string Status()
    {
        // Lists, comma-separated, the names of the objects whose AudioSource is playing, in any
        // scene.
        var playing = string.Join(",", Engine.objects.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name));
        // The static fields describe scene 1 only, so every other scene gets just the scene index
        // and the music.
        if (SceneManager.current != 1) return $"scene {SceneManager.current} | playing: {playing}";
        var animator = player.GetComponent<Animator>();
        var on = new[] { "isWalking", "isIdle", "isDamage" }.Where(animator.GetBool);
        // Gives the index of the first active clock in the spawner's list, or -1 (shown as "none")
        // when every clock is hidden.
        var clock = spawner.clocks.FindIndex(c => c.activeSelf);
        return $"scene 1 | player {player.transform.position} facing {player.transform.localScale.x} {string.Join(",", on)}"
            + $" | camera {view.transform.position} | tempotempo {game.tempotempo:0.000} bar {game.TimeBarGUI.fillAmount:0.000}"
            + $" | tempovida {game.tempovida:0.000} bar {game.HealthBarGUI.fillAmount:0.000} | clock {(clock < 0 ? "none" : clock)}"
            + $" | enemies {patrolX.transform.position} {patrolY.transform.position} {chaser.transform.position}"
            + $" | playing: {playing} | GameOver {(gameOver.activeSelf ? "shown" : "hidden")} | Zerou {(zerou.activeSelf ? "shown" : "hidden")}";
    }

    /// <summary>
    /// Returns the first component of type T on any loaded object, active or not, or null when
    /// there is none.
    /// </summary>
    static T Find<T>() where T : class => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// A collider is added only when radius is above 0, and physics reports an overlap when two
    /// centres are closer than the sum of their radii.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", float radius = 0, bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        if (radius > 0) o.AddComponent<Collider2D>().radius = radius;
        return o;
    }

    static AudioSource Music(string name) => Make(name, 0, 0).AddComponent<AudioSource>();

    /// <summary>Scene 0: the menu, whose buttons call its SceneController.</summary>
    static void Menu()
    {
        var scene = Make("Menu", 0, 0).AddComponent<SceneController>();
        scene.musicaMenu = Music("musicaMenu");
        scene.musicaIngame = Music("musicaIngame");
        scene.grito = Music("grito");
    }

    /// <summary>Scene 1: the game. The player starts at the origin; the clocks lie above, the
    /// portals left, right and up, the patrollers and the chaser below.</summary>
    static void Game()
    {
        var ingame = Music("musicaIngame");
        // Starts the in-game music as soon as the scene is built, before any Start runs.
        ingame.Play();
        var overMusic = Music("musicaGameOver");
        var zeroMusic = Music("musicaZerar");
        var alarm = Music("alarme");

        game = Make("GameManagement", 0, 0).AddComponent<GameManagement>();
        game.tempoMAX = 6;
        // The time value starts equal to tempoMAX.
        game.tempotempo = 6;
        game.TimeBarGUI = Make("TimeBar", 0, 0).AddComponent<Image>();
        game.HealthBarGUI = Make("HealthBar", 0, 0).AddComponent<Image>();

        gameOver = Make("GameOver", 0, 0, active: false);
        zerou = Make("Zerou", 0, 0, active: false);
        // The end screens' menu buttons call this one; its object stays inactive, so its Start
        // (the menu's music) does not run in the game.
        var scene = Make("SceneController", 0, 0, active: false).AddComponent<SceneController>();
        scene.musicaIngame = ingame;
        scene.musicaMenu = Music("musicaMenu");

        // With radius 0.5, the player touches another 0.5-radius collider when their centres are
        // less than 1 apart.
        var body = Make("Player", 0, 0, "jogador", 0.5f);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        player = body.AddComponent<PlayerController>();
        player.Speed = 5;

        view = Make("Camera", 0, 0).AddComponent<CameraController>();
        view.PlayerPosition = body.transform;
        view.Offset = new Vector3(0, 0, -10);
        // Puts the camera at its offset from the player's starting point at the origin, so it
        // starts at (0, 0, -10).
        view.transform.position = view.Offset;

        spawner = Make("ClockSpawner", 0, 0).AddComponent<ClockSpawner>();
        spawner.clocks = new List<GameObject>();
        foreach (var x in new[] { -4f, 0f, 4f })
        {
            // Places the three clocks, all hidden, at x = -4, 0 and 4 on the line y = 4.
            var clock = Make("Clock", x, 4, radius: 0.5f, active: false);
            var change = clock.AddComponent<ClockChange>();
            change.zerou = zerou;
            change.alarme = alarm;
            change.musicaZerar = zeroMusic;
            change.musicaIngame = ingame;
            spawner.clocks.Add(clock);
        }

        // Places this patroller at x = 8, with the barra1 and barra2 markers 3 units to either
        // side of it on the same line.
        patrolX = Make("EnemieMove", 8, -4, radius: 0.5f).AddComponent<EnemieMove>();
        patrolX.speed = 0.05f;
        Make("barra1", 5, -4, "barra1", 0.5f);
        Make("barra2", 11, -4, "barra2", 0.5f);

        // Places this patroller at y = -4, between the markers at y = -7 and y = -1 on the line x
        // = -12.
        patrolY = Make("EnemieMove2", -12, -4, radius: 0.5f).AddComponent<EnemieMove2>();
        patrolY.speed = 0.05f;
        Make("barra1", -12, -7, "barra1", 0.5f);
        Make("barra2", -12, -1, "barra2", 0.5f);

        chaser = Make("TargetMove", 0, -8, radius: 0.5f).AddComponent<TargetMove>();
        chaser.Inicio = Make("Inicio", 0, -8);
        chaser.Radius = 3;
        chaser.smoothTime = 2;
        // The three enemy types share these field names, and dynamic binds each assignment at run
        // time.
        foreach (dynamic enemy in new object[] { patrolX, patrolY, chaser })
        {
            enemy.gameover = gameOver;
            enemy.musicaGameOver = overMusic;
            enemy.musicaIngame = ingame;
        }

        portals = new List<GameObject>();
        foreach (var (x, y) in new[] { (8f, 0f), (-8f, 0f), (0f, 8f) })
        {
            var portal = Make("Portal", x, y, radius: 0.5f).AddComponent<PortalController>();
            // Each portal's id equals its index in the list, and all three hold the same list, so
            // each portal also sees the portals added after it.
            portal.id = portals.Count;
            portal.posicoes = portals;
            portals.Add(portal.gameObject);
        }
    }
}
