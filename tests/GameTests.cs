/*
 * Each test drives the game through the Play host, which loads the menu scene and then, on "play",
 * the game scene. The tests then move the player by putting it at a position or holding the axes
 * for some frames, and read the resulting game fields, bars, animator bools and status strings. A
 * frame lasts 0.02 s of scaled time, so 50 frames make one second. Physics runs before Update in
 * each frame, so an overlap made by Put is seen in the very next frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the stand-in's state is static, so the tests run one after another.
public class GameTests
{
    /// <summary>
    /// For example, 30 frames change a bar by 30 * 0.02 / 60 = 0.01.
    /// </summary>
    const float Step = 0.02f / 60; // what one physics step takes from or adds to a bar

    /// <summary>
    /// Play.Start comes back in scene 0 (see the menu test), and "play" switches to scene 1, so
    /// every test begins from a freshly built game scene.
    /// </summary>
    static void Game()
    {
        Play.Start();
        Play.Command("play");
    }

    /// <summary>
    /// Invariant formatting keeps the decimal point and the minus sign the same on every culture,
    /// so the command always reads "h v frames".
    /// </summary>
    static void Walk(float h, float v, int frames) => Play.Command(FormattableString.Invariant($"{h} {v} {frames}"));

    static void Wait(int frames) => Walk(0, 0, frames);

    static void Put(Vector3 at) => Play.player.transform.position = at;

    /// <summary>
    /// One frame is enough, because the trigger check runs in that frame's physics step. A pair
    /// only triggers when it starts to overlap, so the player has to leave before the same enemy
    /// can count again.
    /// </summary>
    static void Hit(Component enemy)
    {
        Put(enemy.transform.position);
        Wait(1);
    }

    static Vector3 At(Component component) => component.transform.position;

    static AudioSource Source(string name) => Engine.objects.Find(o => o.name == name).GetComponent<AudioSource>();

    static bool Shown(string state) => Play.player.GetComponent<Animator>().GetBool(state);

    [Fact]
    public void Each_physics_step_drains_the_timer_and_fills_the_health_bar()
    {
        Game();
        var (time, life) = (Play.game.tempotempo, Play.game.tempovida);
        Wait(30);
        Assert.Equal(time - 30 * Step, Play.game.tempotempo, 4);
        Assert.Equal(life + 30 * Step, Play.game.tempovida, 4);
        // Both bars show their value divided by 6, so a bar is full at 6.
        Assert.Equal(Play.game.tempotempo / 6, Play.game.TimeBarGUI.fillAmount, 4);
        Assert.Equal(Play.game.tempovida / 6, Play.game.HealthBarGUI.fillAmount, 4);
    }

    [Fact]
    public void Pause_stops_the_bars_and_the_enemies_until_unpause()
    {
        Game();
        // The chaser rests at y -8 with radius 3, so y -6 is 2 away and it would chase.
        Put(new Vector3(0, -6, 0)); // within the chaser's Radius
        Play.Command("pause");
        var paused = Play.Status();
        Wait(20);
        Assert.Equal(0, Time.timeScale);
        // With timeScale 0, deltaTime is 0 and FixedUpdate and physics are skipped, so nothing in
        // the status string moves for 20 frames.
        Assert.Equal(paused, Play.Status());
        var time = Play.game.tempotempo;
        Play.Command("unpause");
        Assert.Equal(1, Time.timeScale);
        // The timer has already dropped with no Wait after it, so the test expects "unpause"
        // itself to run at least one frame.
        Assert.True(Play.game.tempotempo < time && At(Play.chaser).y > -8);
    }

    [Fact]
    public void The_axes_move_flip_and_animate_the_player()
    {
        Game();
        Walk(-1, 0, 10);
        // A velocity of 5 over 9 steps of 0.02 gives 0.9.
        Assert.Equal(-0.9f, At(Play.player).x, 4); // the velocity set in the first frame's Update moves nine steps
        // A localScale.x of -1 faces the player left, and 1 faces it right.
        Assert.Equal(-1, Play.player.transform.localScale.x);
        Assert.True(Shown("isWalking"));
        Assert.False(Shown("isIdle"));
        Walk(1, 1, 1);
        Assert.Equal(1, Play.player.transform.localScale.x);
        Assert.Equal(5, Play.player.GetComponent<Rigidbody2D>().velocity.y);
        Wait(1);
        Assert.True(Shown("isIdle"));
        Assert.False(Shown("isWalking"));
    }

    [Fact]
    public void The_camera_follows_the_player_plus_offset_smoothed_by_Smoothspeed()
    {
        Game();
        Walk(1, -1, 7);
        // With the default smoothing, the camera already sits at player + Offset after 7 frames.
        Assert.True(Vector3.Distance(At(Play.player) + Play.view.Offset, At(Play.view)) < 1e-4f);
        Play.view.Smoothspeed = 25; // half a second of smoothing: the camera trails the player
        Walk(1, 0, 10);
        Assert.True(At(Play.view).x < At(Play.player).x - 0.2f);
    }

    [Fact]
    public void A_clock_taken_takes_one_from_the_timer_and_another_comes_a_second_later()
    {
        Game();
        var clocks = Play.spawner.clocks;
        var first = clocks.FindIndex(c => c.activeSelf);
        Assert.NotEqual(0, first);
        Assert.Single(clocks, c => c.activeSelf);
        var time = Play.game.tempotempo;
        Put(clocks[first].transform.position);
        Wait(1);
        Assert.False(clocks[first].activeSelf);
        // Taking the clock costs 1, plus the Step drained in that frame.
        Assert.Equal(time - 1 - Step, Play.game.tempotempo, 4);
        Wait(49);
        Assert.DoesNotContain(clocks, c => c.activeSelf);
        // 49 + 1 frames after the pickup frame make 1 s, so the next clock appears exactly on the
        // 50th frame.
        Wait(1);
        var next = Assert.Single(clocks, c => c.activeSelf);
        Assert.NotSame(clocks[first], next);

        time = Play.game.tempotempo;
        Play.chaser.transform.position = next.transform.position; // an enemy on the clock takes nothing
        Wait(1);
        Assert.True(next.activeSelf);
        Assert.Equal(time - Step, Play.game.tempotempo, 4);
    }

    [Fact]
    public void Patrollers_turn_at_barra1_and_again_at_barra2()
    {
        Game();
        var (x, y) = (At(Play.patrolX).x, At(Play.patrolY).y);
        Wait(10);
        // 0.5 over 10 frames means each patroller moves 0.05 per frame.
        Assert.Equal(x - 0.5f, At(Play.patrolX).x, 3);
        Assert.Equal(y - 0.5f, At(Play.patrolY).y, 3);
        float minX = x, maxX = x, minY = y, maxY = y;
        for (int frame = 0; frame < 300; frame++)
        {
            Wait(1);
            (minX, maxX) = (Math.Min(minX, At(Play.patrolX).x), Math.Max(maxX, At(Play.patrolX).x));
            (minY, maxY) = (Math.Min(minY, At(Play.patrolY).y), Math.Max(maxY, At(Play.patrolY).y));
        }
        // barra1 and barra2 lie 3 below and 3 above the start; both radii are 0.5.
        Assert.InRange(minX, x - 2.1f, x - 1.9f);
        // The centres trigger when they are 3 - 0.5 - 0.5 = 2 apart, and the 0.1 margin covers one
        // frame's 0.05 step.
        Assert.InRange(maxX, x + 1.9f, x + 2.1f);
        Assert.InRange(minY, y - 2.1f, y - 1.9f);
        Assert.InRange(maxY, y + 1.9f, y + 2.1f);
    }

    [Fact]
    public void Each_enemy_hit_adds_one_and_past_5_6_the_game_is_over()
    {
        Game();
        var enemies = new Component[] { Play.patrolX, Play.patrolY, Play.chaser };
        for (int hit = 1; hit <= 6; hit++)
        {
            var life = Play.game.tempovida;
            // hit % 3 cycles patrolY, chaser, patrolX, so every enemy counts as damage.
            Hit(enemies[hit % 3]);
            Assert.Equal(life + 1 + Step, Play.game.tempovida, 4);
            Assert.True(Shown("isDamage"));
            Assert.Equal(Play.game.tempovida > 5.6f, Play.gameOver.activeSelf);
            Put(Vector3.zero);
            // 101 frames, 2.02 s, outlasts the two-second immunity before the next hit.
            Wait(101);
        }
        Assert.Contains("playing: musicaGameOver |", Play.Status());
        // After six hits the health cannot go past tempoMAX.
        Assert.Equal(Play.game.tempoMAX, Play.game.tempovida); // capped
    }

    [Fact]
    public void The_chaser_follows_within_its_radius_and_goes_back_outside_it()
    {
        Game();
        Put(new Vector3(0, -5.5f, 0));
        Wait(1);
        // One frame at speed 2 moves the chaser 0.04 up from -8.
        Assert.Equal(-8 + 2 * 0.02f, At(Play.chaser).y, 4);
        Put(Vector3.zero);
        Wait(1);
        // Outside the radius it heads home, and MoveTowards lands it exactly on -8 because only
        // 0.04 is left.
        Assert.Equal(-8, At(Play.chaser).y, 4);

        var console = Console.Out;
        var drawn = new StringWriter();
        // The gizmo line is captured from the console, which is restored before the assert so that
        // a failure still prints normally.
        Console.SetOut(drawn);
        Play.Command("gizmos");
        Console.SetOut(console);
        Assert.Contains($"wire sphere at {At(Play.chaser)} radius 3 colour {Color.yellow}", drawn.ToString());
    }

    [Fact]
    public void A_portal_sends_the_player_to_another_and_none_moves_it_for_a_second()
    {
        Game();
        Put(new Vector3(6, 0, 0));
        Walk(1, 0, 13); // into portal 0
        var landed = At(Play.player);
        // The 0.3 allows for a few frames of walking at 0.1 per frame after the jump.
        Assert.Contains(Play.portals.Skip(1), p => Vector3.Distance(p.transform.position, landed) < 0.3f);
        Wait(30);
        Put(Play.portals[0].transform.position); // back in within the second
        Wait(1);
        // The player stays exactly where it was put, because portals stay locked for a second
        // after a jump.
        Assert.Equal(Play.portals[0].transform.position, At(Play.player));
    }

    [Fact]
    public void The_menu_starts_the_game_returns_to_the_menu_and_quits()
    {
        Assert.Equal("scene 0 | playing: musicaMenu", Play.Start());
        var menuMusic = Source("musicaMenu");
        Play.Command("play");
        Assert.Equal(1, SceneManager.current);
        var ingame = Source("musicaIngame");
        Assert.True(ingame.isPlaying);
        Assert.False(menuMusic.isPlaying);
        Play.Command("menu");
        Assert.Equal(0, SceneManager.current);
        Assert.False(ingame.isPlaying);
        Assert.True(Source("musicaMenu").isPlaying);
        // Once quit has been asked for, Command gives false.
        Assert.False(Play.Command("quit"));
    }

    [Fact]
    public void Damage_shows_for_one_second_and_immunity_lasts_two()
    {
        Game();
        Hit(Play.patrolX);
        var life = Play.game.tempovida;
        Put(Vector3.zero);
        Wait(48);
        Assert.True(Shown("isDamage"));
        Wait(3); // the second's end clears levarDano after that frame's Update
        Assert.False(Shown("isDamage"));
        Wait(42);
        // 1 + 48 + 3 + 42 frames after the first hit, the immunity is still running.
        Hit(Play.patrolY); // 1.9 s after the first: counts nothing
        // Only the 94 frames of filling count, with no hit added.
        Assert.Equal(life + 94 * Step, Play.game.tempovida, 4);
        Put(Vector3.zero);
        Wait(6);
        Hit(Play.chaser); // after 2 s: counts
        // 94 + 6 + 1 frames make 101 Steps, plus 1 for the counted hit.
        Assert.Equal(life + 1 + 101 * Step, Play.game.tempovida, 4);
    }

    [Fact]
    public void Clocks_never_repeat_Zerou_shows_at_zero_and_tempovida_resets_below_it()
    {
        Game();
        var clocks = Play.spawner.clocks;
        var last = -1;
        for (int pickup = 0; pickup < 20; pickup++)
        {
            var now = clocks.FindIndex(c => c.activeSelf);
            // Each new clock is at an index different from the previous one.
            Assert.NotEqual(last, now);
            last = now;
            Put(clocks[now].transform.position);
            Wait(1);
            Assert.Equal(Play.game.tempotempo <= 0, Play.zerou.activeSelf);
            // 51 frames per loop give more than the 50 that a new clock needs.
            Wait(50);
        }
        Assert.Contains("playing: musicaZerar,alarme |", Play.Status());
        Assert.Equal(0, Play.game.tempovida);
        // A drained timer shows an empty bar, since Image clamps fillAmount at 0.
        Assert.Equal(0, Play.game.TimeBarGUI.fillAmount);
    }

    [Fact]
    public void Portals_never_send_the_player_to_their_own_position()
    {
        Game();
        for (int entry = 0; entry < 30; entry++)
        {
            var portal = Play.portals[entry % 3];
            Put(Vector3.zero);
            // Leaving the portal and waiting a second ends the portal lock and the overlap, so the
            // next Put counts as a fresh entry.
            Wait(50);
            Put(portal.transform.position);
            Wait(1);
            // When no axes are held, the player lands exactly on the other portal's position, so
            // exact equality holds.
            Assert.Contains(Play.portals.Where(p => p != portal), p => p.transform.position.Equals(At(Play.player)));
        }
    }
}
