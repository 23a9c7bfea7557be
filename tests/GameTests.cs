// Each job of the game played through the example's scenes with typed lines, as a player would, then the rules
// and branches that the jobs rest on.
using System.Reflection;
using BarraVida;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the static Host, Time and Input state. That is why the assembly turns off
/// parallel runs and why each test starts with Load.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs once before any test. It registers the scenes that Load looks up by name, and it sends
    /// Console output, where the stub's Debug.Log writes, to a null writer.
    /// </summary>
    static GameTests()
    {
        Scenes.Register();
        Console.SetOut(TextWriter.Null);
    }

    // Loads a scene afresh and runs one frame with nothing held.
    static void Load(string scene)
    {
        // Time.timeScale and Host.quit are static. A test that ended paused, dead or quitting
        // would otherwise leave them set for the next test.
        Time.timeScale = 1;
        Host.quit = false;
        Host.Load(Host.scenes.FindIndex(s => s.name == scene));
        Program.Step("");
    }

    /// <summary>
    /// Each string is one Program.Step. Going by the expected values, a leading number repeats the
    /// keys over that many frames, and an empty string is a frame with nothing held.
    /// </summary>
    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Step(line);
        }
    }

    /// <summary>
    /// LINQ First throws if no live object has the name.
    /// </summary>
    static GameObject Named(string name) => Host.objects.First(g => g.name == name);

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    [Fact]
    public void Walk_and_turn()
    {
        Load("Level");
        Transform player = Named("Jugador").transform;
        // Five frames reach x 0.5, so the walk is 0.1 per frame. At the stub's 0.02 s frame that
        // is 5 units a second, the same 5 the Animator gets as Speed. One frame left brings the
        // player back to 0.4 and flips the scale.
        Play("5 RightArrow");
        Assert.Equal(0.5, player.position.x, 3);
        Assert.Equal(1, player.localScale.x);
        Assert.Equal(5f, Find<Movement>().animator.values["Speed"]);
        Play("LeftArrow");
        Assert.Equal(0.4, player.position.x, 3);
        Assert.Equal(-1, player.localScale.x);
    }

    [Fact]
    public void Jump_from_the_ground_only_with_better_jump()
    {
        Load("Level");
        Rigidbody2D body = Named("Jugador").GetComponent<Rigidbody2D>();
        Play("Space");
        Assert.Equal(7, body.velocity.y);
        // 0.1962 is 9.81 times the 0.02 s frame, so it is one frame of gravity. Holding Space for
        // 10 frames takes 10 steps. The empty frame takes two, the extra pull once Space is let go
        // while rising. Pressing Space again in the air takes one step and gives no new jump.
        Play("10 Space");
        Assert.Equal(7 - 10 * 0.1962, body.velocity.y, 3);
        Play("");
        Assert.Equal(7 - 12 * 0.1962, body.velocity.y, 3);
        Play("Space");
        Assert.Equal(7 - 13 * 0.1962, body.velocity.y, 3);
        // Once the body is falling, a frame with nothing held takes 2.5 gravity steps.
        Play("15");
        float falling = body.velocity.y;
        Play("");
        Assert.True(falling < 0);
        Assert.Equal(falling - 2.5 * 0.1962, body.velocity.y, 3);
    }

    [Fact]
    public void Camera_follows_within_its_box()
    {
        Load("Level");
        Transform camera = Named("Main Camera").transform, player = Named("Jugador").transform;
        // After 10 frames the camera has moved but still trails the player. After 100 more it
        // stops at x 8 and y 2 however far the player goes, and it keeps z at -10.
        Play("10 RightArrow");
        Assert.InRange(camera.position.x, 0.01f, player.position.x - 0.01f);
        Play("100 RightArrow");
        Assert.True(player.position.x > 10);
        Assert.Equal(8, camera.position.x, 3);
        Assert.Equal(2, camera.position.y, 3);
        Assert.Equal(-10, camera.position.z);
    }

    [Fact]
    public void Grab_carry_and_drop()
    {
        Load("Level");
        GameObject player = Named("Jugador"), box = Named("Caja");
        Play("G", "");
        Assert.Same(player.transform, box.transform.parent);
        Assert.Null(box.GetComponent<Rigidbody2D>());
        Assert.True(player.GetComponent<Animator>().GetBool("IsPowering"));
        // The carried box stays 2 units ahead of the player on whichever side the player faces.
        Play("5 RightArrow");
        Assert.Equal(player.transform.position.x + 2, box.transform.position.x, 3);
        Play("LeftArrow");
        Assert.Equal(player.transform.position.x - 2, box.transform.position.x, 3);
        Play("G");
        Assert.Null(box.transform.parent);
        Assert.NotNull(box.GetComponent<Rigidbody2D>());
        Assert.False(player.GetComponent<Animator>().GetBool("IsPowering"));
    }

    [Fact]
    public void Grab_ray_looks_only_where_the_player_faces()
    {
        Load("Level");
        // Facing left first, the G finds nothing, so the box is not taken.
        Play("LeftArrow", "G");
        Assert.Null(Named("Caja").transform.parent);
    }

    [Fact]
    public void Carried_object_slips_away_when_too_far_or_too_low()
    {
        Load("Level");
        GameObject box = Named("Caja");
        // Mouse positions are screen pixels. The stub camera spans 480 pixels over 2 × 5 units,
        // which is 1/48 unit a pixel around its centre at 320,240. With the camera at height 2,
        // which the drag test's 1.5 bears out, 320 192 is one unit below centre and 560 192 is
        // five units to the side. Holding the mouse that far away drops the box.
        Play("G", "", "Mouse0 mouse 320 192", "2 Mouse0 mouse 560 192");
        Assert.Null(box.transform.parent);
        Assert.NotNull(box.GetComponent<Rigidbody2D>());
        Assert.False(Find<PlayerControll>().agarrando);

        Load("Level");
        box = Named("Caja");
        // Here 320 180 is y 0.75 and keeps the box. 320 163 is about y 0.40, low enough that the
        // box falls free.
        Play("G", "", "Mouse0 mouse 320 192", "Mouse0 mouse 320 180");
        Assert.NotNull(box.transform.parent);
        Play("2 Mouse0 mouse 320 163");
        Assert.Null(box.transform.parent);
        Assert.False(Find<PlayerControll>().agarrando);
    }

    [Fact]
    public void Drag_the_carried_object_with_the_mouse()
    {
        Load("Level");
        GameObject box = Named("Caja");
        // 320 216 is 24 pixels, half a unit, below centre, so y 1.5. While the button is held the
        // box hangs under Raton. The frame that lets go hands the box back to the player where it
        // was.
        Play("G", "", "Mouse0 mouse 320 192", "Mouse0 mouse 320 216");
        Assert.Same(Named("Raton").transform, box.transform.parent);
        Assert.Equal(1.5, box.transform.position.y, 3);
        Play("mouse 320 216");
        Assert.Same(Named("Jugador").transform, box.transform.parent);
        Assert.Equal(1.5, box.transform.position.y, 3);
    }

    [Fact]
    public void Switch_era_after_half_a_second_then_wait_for_the_cooldown()
    {
        Load("Level");
        AudioSource sound = Named("Main Camera").GetComponent<AudioSource>();
        Animator cameraAnimator = Named("Main Camera").GetComponent<Animator>();
        // E and 24 more frames make 25 frames, half a second at 0.02 s a frame. During them the
        // sound and the player's transition flag are set but the era is unchanged; it flips on the
        // next frame.
        Play("E", "24");
        Assert.Equal(1, sound.timesPlayed);
        Assert.True(Named("Jugador").GetComponent<Animator>().GetBool("triggtansicion"));
        Assert.True(TimeCH.presente);
        Play("");
        Assert.False(TimeCH.presente);
        Assert.Equal(new Vector2(0.5f, 0.5f), Find<RippleEffect>().lastPosition);
        Assert.True(cameraAnimator.GetBool("booltiempo"));
        // An E pressed right after the switch is ignored. An E 72 frames later, about 1.4 s, plays
        // the sound again and switches back after its own half second.
        Play("E", "70");
        Assert.Equal(1, sound.timesPlayed);
        Assert.False(TimeCH.presente);
        Assert.False(cameraAnimator.GetBool("booltiempo"));
        Play("E", "25");
        Assert.Equal(2, sound.timesPlayed);
        Assert.True(TimeCH.presente);
    }

    [Fact]
    public void The_world_follows_the_era()
    {
        Load("Level");
        Play("Return");
        foreach (string era in new[] { "Irpasado", "Irpresente" })
        {
            // The era events are static fields of TimeCH, so they outlive Host.Load. This checks
            // that every handler left on them belongs to an object still in the scene.
            Delegate handlers = (Delegate)typeof(TimeCH).GetField(era, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.All(handlers.GetInvocationList(), h => Assert.Contains(((Component)h.Target).gameObject, Host.objects));
        }
        GameObject present = Named("PlataformaPresente"), past = Named("PlataformaPasado"), box = Named("Caja"), crystal = Named("Cristal");
        // In the past the present platform and the box are hidden and without collision, and the
        // box is static. The tiles take their past names, the sign turns green and the crystal
        // appears as a dynamic body. Later, 70 idle frames outlast the cooldown, and switching
        // back undoes all of it.
        Play("E", "30");
        Assert.False(present.GetComponent<SpriteRenderer>().enabled || present.GetComponent<BoxCollider2D>().enabled);
        Assert.True(past.GetComponent<SpriteRenderer>().enabled && past.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(new[] { "HierbaPasado", "HierbaPasado", "MuroPasado" }, Find<Tilemap>().cells.Values.Select(t => t.name));
        Assert.Equal(new Color(0, 1, 0), Named("Letrero").GetComponent<SpriteRenderer>().color);
        Assert.False(box.GetComponent<SpriteRenderer>().enabled || box.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(RigidbodyType2D.Static, box.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(crystal.GetComponent<SpriteRenderer>().enabled && crystal.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(RigidbodyType2D.Dynamic, crystal.GetComponent<Rigidbody2D>().bodyType);
        Play("70", "E", "30");
        Assert.True(present.GetComponent<BoxCollider2D>().enabled);
        Assert.False(past.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(new[] { "Hierba", "Hierba", "Muro" }, Find<Tilemap>().cells.Values.Select(t => t.name));
        Assert.Equal(new Color(1, 0, 0), Named("Letrero").GetComponent<SpriteRenderer>().color);
        Assert.True(box.GetComponent<SpriteRenderer>().enabled && box.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(RigidbodyType2D.Dynamic, box.GetComponent<Rigidbody2D>().bodyType);
        Assert.False(crystal.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void A_carried_object_takes_on_the_era_and_SetTransported_flips_it()
    {
        Load("Level");
        GameObject box = Named("Caja");
        // The box is carried through the switch to the past, dropped, and stays visible there.
        // Switching to the present then hides it, so it now belongs to the past.
        Play("G", "", "E", "30", "G", "70");
        Assert.True(box.GetComponent<SpriteRenderer>().enabled);
        Play("E", "30");
        Assert.False(box.GetComponent<SpriteRenderer>().enabled || box.GetComponent<BoxCollider2D>().enabled);

        Load("Level");
        box = Named("Caja");
        Play("G", "");
        // Marking the box as transported by hand before dropping it keeps it visible and solid
        // after the switch to the past.
        box.GetComponent<PermTimeChange>().SetTransported(true);
        Play("G", "E", "30");
        Assert.True(box.GetComponent<SpriteRenderer>().enabled && box.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void Moving_platform_goes_to_B_then_back_to_A()
    {
        Load("Level");
        Transform platform = Named("PlataformaMovil").transform;
        // 140 frames, 2.8 s, bring the platform within half a unit of x 3, and another 140 bring
        // it within half a unit of x -3.
        Play("140");
        Assert.InRange(platform.position.x, 2.5f, 3f);
        Play("140");
        Assert.InRange(platform.position.x, -3f, -2.5f);
    }

    [Fact]
    public void A_long_fast_fall_kills_and_R_resets()
    {
        Load("Level");
        Image curtain = Named("Cortina").GetComponent<Image>();
        GameObject box = Named("Caja");
        // Walking right while carrying the box leads into the fall. After 150 frames the curtain
        // has begun to fade in but time still runs. 60 frames later time stops, the box is let go
        // and control is off.
        Play("G", "", "150 RightArrow");
        Assert.Equal(1, Time.timeScale);
        Assert.True(curtain.color.a > 0);
        Play("60 RightArrow");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Named("GameOver").activeSelf);
        Assert.Null(box.transform.parent);
        Assert.False(Find<PlayerControll>().enabled || Find<TimeCH>().enabled);
        // R restores time, hides GameOver, turns control back on and puts the player at (0, 1, 0).
        Play("R");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Named("GameOver").activeSelf);
        Assert.True(Find<PlayerControll>().enabled && Find<TimeCH>().enabled);
        Assert.Equal(new Vector3(0, 1, 0), Named("Jugador").transform.position);
    }

    [Fact]
    public void Landing_before_timeExtra_cancels_the_fall_death()
    {
        Load("Level");
        Life life = Find<Life>();
        bool pulsed = false;
        // The 20-frame jump lands within the next 60 frames. Life turns active during the fall,
        // but landing ends it before it kills, leaving time running and the curtain clear.
        Play("20 Space");
        for (int i = 0; i < 60; i++)
        {
            Play("");
            pulsed |= life.isActive;
        }
        Assert.True(pulsed);
        Assert.False(life.isActive);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Named("Cortina").GetComponent<Image>().color.a);
    }

    [Fact]
    public void Timer_runs_out_and_R_resets()
    {
        Load("Level2");
        GameObject box = Named("Caja");
        // In Level2, Return starts the countdown. 150 frames later the curtain fades while the
        // player can still move, and after 60 more everything stops and the box is dropped.
        Play("G", "", "10 RightArrow", "Return", "150");
        Assert.True(Named("Cortina").GetComponent<Image>().color.a > 0);
        Assert.True(Find<Movement>().enabled);
        Play("60");
        Assert.False(Find<Movement>().enabled || Find<PlayerControll>().enabled || Find<TimeCH>().enabled);
        Assert.Null(box.transform.parent);
        Play("R");
        Assert.True(Find<Movement>().enabled && Find<PlayerControll>().enabled && Find<TimeCH>().enabled);
        Assert.Equal(0, Named("Jugador").transform.position.x);
        // After R the countdown waits for Return again. 150 idle frames change nothing, 90 frames
        // after Return the curtain is still clear, and 20 more start the fade.
        Play("150", "Return", "90");
        Assert.True(Find<Movement>().enabled);
        Assert.Equal(0, Named("Cortina").GetComponent<Image>().color.a);
        Play("20");
        Assert.True(Named("Cortina").GetComponent<Image>().color.a > 0);
    }

    [Fact]
    public void P_pauses_and_resumes_but_not_after_game_over()
    {
        Load("Level");
        GameObject menu = Named("Menu");
        Play("P");
        Assert.True(menu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find<PlayerControll>().enabled || Find<TimeCH>().enabled);
        // The empty frame lets P be pressed afresh, since GetKeyDown needs the key up the frame
        // before.
        Play("", "P");
        Assert.False(menu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find<PlayerControll>().enabled && Find<TimeCH>().enabled);
        // 80 frames walking left reach the enemy, which the enemy test shows kills by 75. After
        // that death, P no longer opens the menu.
        Play("80 LeftArrow", "P");
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void Return_loads_the_named_scene_and_Salir_quits()
    {
        Load("Intro");
        // Return in Intro loads Level. Holding it in Level leaves the same player object, so the
        // scene is not loaded again.
        Play("Return");
        Assert.Equal("Level", Host.sceneName);
        GameObject player = Named("Jugador");
        Play("2 Return");
        Assert.Same(player, Named("Jugador"));
        // The empty frame releases Return so P is a fresh press. Clicking Salir in the pause menu
        // sets Host.quit through Application.Quit.
        Play("", "P", "click Salir");
        Assert.True(Host.quit);
    }

    [Fact]
    public void Narration_types_the_text_then_shows_the_button()
    {
        Load("Intro");
        Text text = Find<Text>();
        // Eleven frames, counting the one Load runs, show only the first three characters. 150
        // more finish the sentence, and only then is the Jugar button shown.
        Play("10");
        Assert.Equal("El ", text.text);
        Assert.False(Named("Jugar").activeSelf);
        Play("150");
        Assert.Equal("El cristal del tiempo se perdio en el pasado.", text.text);
        Assert.True(Named("Jugar").activeSelf);
        Play("click Jugar");
        Assert.Equal("Level", Host.sceneName);
    }

    [Fact]
    public void Delivering_the_crystal_loads_the_next_scene()
    {
        Load("Level");
        GameObject crystal = Named("Cristal");
        // Switching to the past makes the crystal appear. The player turns left, grabs it and
        // carries it 25 frames left, and while carried it has no Rigidbody2D.
        Play("E", "30", "LeftArrow", "G", "25 LeftArrow");
        Assert.Null(crystal.GetComponent<Rigidbody2D>());
        // Within 50 frames the crystal is set at (-5, 2.5, 0), tilted, and the scene is still
        // Level. 210 frames later Level2 has been loaded.
        Play("50");
        Assert.Equal(new Vector3(-5, 2.5f, 0), crystal.transform.position);
        Assert.InRange(crystal.transform.rotation.z, 0.05f, 0.2f);
        Assert.Equal("Level", Host.sceneName);
        Play("210");
        Assert.Equal("Level2", Host.sceneName);
    }

    [Fact]
    public void Marker_leaves_its_parent_at_start()
    {
        Load("Level");
        // Marca is already unparented after Load's first frame, and it stays at (0, 2.5, 0) while
        // the player walks.
        Transform marker = Named("Marca").transform;
        Assert.Null(marker.parent);
        Play("10 RightArrow");
        Assert.Equal(new Vector3(0, 2.5f, 0), marker.position);
    }

    [Fact]
    public void Fall_speed_readout_follows_the_body()
    {
        Load("Level");
        Play("Space", "5");
        // velocidadCaida copies the body's vertical velocity. It is checked five frames into a
        // jump so that it is not zero.
        Assert.NotEqual(0, Find<TimeLife1>().velocidadCaida);
        Assert.Equal(Named("Jugador").GetComponent<Rigidbody2D>().velocity.y, Find<TimeLife1>().velocidadCaida);
    }

    [Fact]
    public void Touching_the_enemy_kills_and_R_resets()
    {
        Load("Level");
        GameObject box = Named("Caja");
        // 60 frames left leave the player alive, and 15 more touch the enemy: time stops, GameOver
        // shows and the box is dropped. R then restores time and puts the player back at x 0.
        Play("G", "", "60 LeftArrow");
        Assert.Equal(1, Time.timeScale);
        Play("15 LeftArrow");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Named("GameOver").activeSelf);
        Assert.Null(box.transform.parent);
        Play("R");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Named("GameOver").activeSelf);
        Assert.Equal(0, Named("Jugador").transform.position.x);
    }
}
