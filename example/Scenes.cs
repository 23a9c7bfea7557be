// The game's scenes, in build order, made of the real components of src/ with values as an inspector would set
// them. Sprites are blank: there is no art.
using BarraVida;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer of the ground and the three platforms. The mask given to Collision below is 1 &lt;&lt;
    /// 8 = 256, and Physics2D.OverlapCircle only matches boxes whose layer bit is set in its mask.
    /// Boxes left on layer 0, such as Caja, Cristal and Jugador, fall outside it.
    /// </summary>
    const int GroundLayer = 8;

    /// <summary>
    /// The order of adding sets the build indices: Intro is 0, Level is 1 and Level2 is 2.
    /// Program.Main loads 0 when given no scene name, and the escena values given to
    /// Cristalreceiver below are indices into this list.
    /// </summary>
    public static void Register()
    {
        Host.scenes.Add(("Intro", Intro));
        Host.scenes.Add(("Level", () => Level(false)));
        Host.scenes.Add(("Level2", () => Level(true)));
    }

    /// <summary>
    /// With worldPositionStays true, x and y stay the world position even under a parent. For
    /// example, Pies made at (0, 0.5) under Jugador at (0, 1) ends with localPosition (0, -0.5),
    /// the bottom edge of the player's 1-high box.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.transform.SetParent(parent, true);
        return gameObject;
    }

    // A blank sprite with a box of that size.
    static GameObject Solid(string name, float x, float y, float width, float height, int layer = 0)
    {
        // The layer defaults to 0, so the box is outside the ground mask unless a layer is passed.
        GameObject gameObject = Make(name, x, y);
        gameObject.layer = layer;
        gameObject.AddComponent<SpriteRenderer>();
        gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return gameObject;
    }

    static void Intro()
    {
        Text text = Make("Narracion", 0, 0).AddComponent<Text>();
        text.text = "El cristal del tiempo se perdio en el pasado.";
        // Host.Set writes the fields by reflection, in name-value pairs. A name that is not a
        // field of Narrando makes GetField return null and the call throw, and a value of the
        // wrong type makes SetValue throw.
        text.gameObject.AddComponent<Narrando>().Set("text", text, "enter", true, "timeAddText", 0.05f);
        GameObject play = Make("Jugar", 0, -2);
        play.AddComponent<Image>();
        // Jugar starts inactive, so Program.Click answers "No active button" for it until
        // something activates it. Eventos holds the button in its button field.
        play.SetActive(false);
        Make("Eventos", 0, 0).AddComponent<ActivarEvento>().button = play;
        Make("Escena", 0, 0).AddComponent<SceneControll>().nameScene = "Level";
    }

    // Level2 is the same level with the timer in place of the fall death, no menus, and a receiver that loads 0.
    static void Level(bool timer)
    {
        // The camera comes first, so that TimeCH sets the era before the platforms read it.
        GameObject camera = Make("Main Camera", 0, 2);
        // Make only takes x and y, so the z of -10 is set here.
        camera.transform.position = new Vector3(0, 2, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<RippleEffect>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Animator>();
        camera.AddComponent<TimeCH>();

        Image curtain = Make("Cortina", 0, 0).AddComponent<Image>();
        // The curtain is red with alpha 0, so it is fully transparent at load. The life component
        // chosen below gets it as curtain.
        curtain.color = new Color(1, 0, 0, 0);
        // In Level2 both stay null, and no SceneControll is made there to receive them.
        Image menu = null, gameOver = null;
        if (!timer)
        {
            menu = Make("Menu", 0, 0).AddComponent<Image>();
            // Salir is a child of Menu, so it is active in hierarchy only while Menu is, and only
            // then can Program.Click press it.
            Make("Salir", 0, -1, menu.transform).AddComponent<Image>();
            gameOver = Make("GameOver", 0, 0).AddComponent<Image>();
        }

        // The box is centred on its object, so it spans x from -12 to 12 and y from -0.5 to 0.5.
        // Objects 1 high placed at y 1, like Jugador and Caja, just touch its top without
        // overlapping, since Overlap needs a positive depth.
        Solid("Suelo", 0, 0, 24, 1, GroundLayer);
        // Only PlataformaPresente sets presentelocal; PlataformaPasado keeps the field's default.
        Solid("PlataformaPresente", -3, 3, 2, 0.5f, GroundLayer).AddComponent<Platformobjs>().Set("presentelocal", true);
        Solid("PlataformaPasado", 3, 3, 2, 0.5f, GroundLayer).AddComponent<Platformobjs>();
        GameObject pointA = Make("PuntoA", -3, 5.5f), pointB = Make("PuntoB", 3, 5.5f);
        // The moving platform starts at PuntoA's position; PuntoA and PuntoB are 6 apart at the
        // same height.
        Solid("PlataformaMovil", -3, 5.5f, 2, 0.5f, GroundLayer).AddComponent<PlatformMove>().Set("pointA", pointA.transform, "pointB", pointB.transform, "speed", 2f);

        Tile grass = new Tile { name = "Hierba" }, oldGrass = new Tile { name = "HierbaPasado" };
        RuleTile wall = new RuleTile { name = "Muro" }, oldWall = new RuleTile { name = "MuroPasado" };
        Tilemap tilemap = Make("Tilemap", 0, 0).AddComponent<Tilemap>();
        // Tiles are compared by reference. Tilemap.SwapTile changes only the cells holding that
        // very object, so the Tile and RuleTile instances placed here are the same ones added to
        // the lists below.
        tilemap.cells[(-1, 0)] = grass;
        tilemap.cells[(0, 0)] = grass;
        tilemap.cells[(1, 0)] = wall;
        TileTimeCH tiles = tilemap.gameObject.AddComponent<TileTimeCH>();
        tiles.presente.Add(grass);
        tiles.pasado.Add(oldGrass);
        tiles.Presenterl.Add(wall);
        tiles.Pasadorl.Add(oldWall);

        GameObject sign = Make("Letrero", 0, 4);
        sign.AddComponent<SpriteRenderer>().color = Color.red;
        sign.AddComponent<TimeReceiver>();

        // The box belongs to the present, the crystal to the past, where it waits hidden, without a solid box
        // and with a static body. Both come before the player, who pushes them.
        GameObject box = Solid("Caja", 2, 1, 1, 1);
        // Rigidbody2D starts as Dynamic, the first RigidbodyType2D value. So the box gets gravity
        // and is pushed out of solid boxes in Physics2D.Step.
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<ObjetoControll>().rango = 3;
        box.AddComponent<PermTimeChange>().Set("presentel", true);
        GameObject crystal = Solid("Cristal", -2, 1, 1, 1);
        crystal.tag = "cristal";
        crystal.GetComponent<SpriteRenderer>().enabled = false;
        crystal.GetComponent<BoxCollider2D>().enabled = false;
        // A Static body is never moved by Physics2D.Step, and a disabled box is left out of every
        // query and overlap test.
        crystal.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        crystal.AddComponent<ObjetoControll>().rango = 4;
        crystal.AddComponent<PermTimeChange>();
        GameObject destination = Make("Destino", -5, 2.5f);
        // Euler(0, 0, 45) is a turn of 45 degrees about z, the quaternion (0, 0, 0.383, 0.924).
        // Program prints it as turned, since w is below 1.
        destination.transform.rotation = Quaternion.Euler(0, 0, 45);
        crystal.AddComponent<Cristal>().wheretogo = destination.transform;
        GameObject receiver = Solid("Receptor", -5, 1, 1, 1);
        // As a trigger, the receiver pushes no body out. Instead, Physics2D.Step sends
        // OnTriggerEnter2D to both objects when another enabled box begins to overlap it.
        receiver.GetComponent<BoxCollider2D>().isTrigger = true;
        // Build index 2 is Level2 and 0 is Intro.
        receiver.AddComponent<Cristalreceiver>().Set("escena", timer ? 0 : 2);
        GameObject enemy = Solid("Enemigo", -8, 1, 1, 1);
        enemy.GetComponent<BoxCollider2D>().isTrigger = true;
        enemy.AddComponent<Enemy>().daño = 1;

        GameObject player = Solid("Jugador", 0, 1, 1, 1);
        player.AddComponent<Rigidbody2D>();
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        Transform feet = Make("Pies", 0, 0.5f, player.transform).transform;
        player.AddComponent<Movement>().Set("speed", 5f, "animator", animator);
        // The cast makes the boxed value a LayerMask, since FieldInfo.SetValue applies no implicit
        // conversion.
        player.AddComponent<Collision>().Set("referencia", feet, "groundLayer", (LayerMask)(1 << GroundLayer));
        player.AddComponent<PlayerControll>().length = 3;
        if (timer)
        {
            player.AddComponent<TimeLife>().Set("totalTime", 4f, "timeExtra", 2f, "fadeSpeed", 2f, "curtain", curtain);
        }
        else
        {
            player.AddComponent<Life>().Set("velocidadMaxmaSegura", 8f, "timeExtra", 1f, "fadeSpeed", 2f, "curtain", curtain);
        }
        // TimeLife1 is added in both scenes, beside either TimeLife or Life.
        player.AddComponent<TimeLife1>();
        // Marca, made at y 2.5, sits 1.5 above the player's centre as a child, so its position
        // follows the player's.
        Make("Marca", 0, 2.5f, player.transform).AddComponent<soyhijoq>();

        // This is added after the player exists, since playerObject refers to it. Its Update still
        // runs before the player's, because Host walks objects in creation order and the camera
        // came first.
        camera.AddComponent<ControlerCamera>().Set("playerObject", player, "posMin", new Vector2(-8, 2), "posMax", new Vector2(8, 6), "tiempoRetardo", 0.3f);
        Make("Raton", 0, 0).AddComponent<Empty>();
        if (!timer)
        {
            Make("Escena", 0, 0).AddComponent<SceneControll>().Set("nameScene", "Level", "menu", menu, "gameOver", gameOver);
        }
    }
}
