// The engine's part of starting the game: builds the scenes that the scripts load, loads scene 0, runs one
// frame for each line of standard input ("[count] KEY KEY ..."), then prints what the active scene shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
    static void Main()
    {
        // Registration order fixes the build indexes: Menu is 0, Program_Files 1, MyDocuments 1 is
        // 2, Tro-Jan 3 and TurfWar 4, so LoadScene(2) runs the MyDocuments builder. A name given
        // to LoadScene must match one of these strings exactly, spaces and hyphen included.
        Host.Register("Menu", Menu);
        Host.Register("Program_Files", ProgramFiles);
        Host.Register("MyDocuments 1", MyDocuments);
        Host.Register("Tro-Jan", TroJan);
        Host.Register("TurfWar", TurfWar);
        // The Menu builder runs at once, before any frame, so its components get Awake as they are
        // added to active objects, and Start only in the first frame.
        Host.Load("Menu");
        for (string line; !Host.HasQuit && (line = Console.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // For example "30 W D" gives 30 frames, "W" gives 1 because the first word is no
            // number, "0 W" runs no frame, and an empty line runs one frame with nothing held.
            int count = words.Length > 0 && int.TryParse(words[0], out int n) ? n : 1;
            // Leading words that begin with a digit are dropped; every later word must name a
            // KeyCode in its exact case, as "LeftShift", or Enum.Parse throws and the program
            // stops.
            KeyCode[] keys = words.SkipWhile(w => char.IsDigit(w[0])).Select(Enum.Parse<KeyCode>).ToArray();
            for (int i = 0; i < count && !Host.HasQuit; i++)
            {
                // The same keys stay held through all count frames, so GetKeyDown is true only in
                // the first: after "3 Space" then "Space", Space goes down once, not twice.
                Host.Frame(keys);
            }
        }
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // The list follows creation order and leaves out prefabs, hidden objects and their
        // children.
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            SpriteRenderer look = t.GetComponent<SpriteRenderer>();
            // An enabled SpriteRenderer with a sprite wins; otherwise the text of a Text component
            // is shown, and an object with neither prints only its name and position.
            string shows = look && look.enabled && look.sprite ? look.sprite.name : t.GetComponent<Text>()?.text;
            Console.WriteLine(t.gameObject.name + " " + t.position + (shows == null ? "" : " shows " + shows));
        }
    }

    /// <summary>
    /// x and y are world coordinates even with a parent, since the position setter stores the
    /// offset from the parent set just before.
    /// </summary>
    static GameObject Thing(string name, float x, float y, string sprite = null, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y, 0);
        if (sprite != null)
        {
            g.AddComponent<SpriteRenderer>().sprite = Sprite(sprite);
        }
        return g;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// Components added after this wait for Awake until the object is activated, since AddComponent
    /// wakes only active objects; meanwhile they get no Start, Update or contacts.
    /// </summary>
    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// The trigger box has the default 1 by 1 size, and the host reports a contact only when one
    /// side has a Rigidbody2D, so a pad fires against a Body such as a player but never against
    /// another pad. The box comes before T so that T's Awake can already find it.
    /// </summary>
    static T Pad<T>(GameObject g) where T : Component, new()
    {
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        return g.AddComponent<T>();
    }

    static T Body<T>(GameObject g) where T : Component, new()
    {
        g.AddComponent<BoxCollider2D>();
        g.AddComponent<Rigidbody2D>();
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Keys are set only when exactly four are passed, in up, left, down, right order; with none,
    /// as for the red player, the key fields stay as PlayerMover starts them.
    /// </summary>
    static PlayerMover Player(Colors color, float x, float y, params KeyCode[] upLeftDownRight)
    {
        PlayerMover player = Body<PlayerMover>(Thing("Player " + color, x, y, "Player " + color));
        player.animWalk = player.gameObject.AddComponent<Animator>();
        player.myColor = color;
        (player.baseSpeed, player.boostedSpeed, player.boostLength, player.boostCooldown) = (5, 10, 2, 5);
        (player.boostRequirement, player.explosionRequirement, player.explosionCooldown) = (2, 3, 5);
        player.maxViruses = 19;
        if (upLeftDownRight.Length == 4)
        {
            (player.upKey, player.leftKey, player.downKey, player.rightKey) =
                (upLeftDownRight[0], upLeftDownRight[1], upLeftDownRight[2], upLeftDownRight[3]);
        }
        // Each player gets its own Kamikaze prefab, so the two TurfWar players share none; the
        // prefab never updates or touches anything, and only copies made by Instantiate become
        // live.
        Kamikaze shot = Pad<Kamikaze>(Host.Prefab("Kamikaze"));
        shot.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite("Kamikaze");
        shot.speed = 8;
        player.kamikazePrefab = shot.gameObject;
        return player;
    }

    static void Camera(Colors color)
    {
        CameraFollow camera = Thing("Camera", 0, 0).AddComponent<CameraFollow>();
        (camera.myColor, camera.offset) = (color, new Vector3(0, 0, -10));
        camera.gameOverScreen = Hidden(Thing("GameOverScreen", 0, 0, "Game Over", camera.transform));
    }

    /// <summary>
    /// The red player starts at the origin with the four pads 5 or 6 units up, left, right and
    /// down; with 1 by 1 boxes a pad fires once the centres are less than 1 apart on both axes,
    /// e.g. the player at (0, 4.1) reaches SinglePlayer at (0, 5).
    /// </summary>
    static void Menu()
    {
        AudioManager audio = Thing("AudioManager", 0, 0).AddComponent<AudioManager>();
        audio.SFXPlayer = audio.gameObject.AddComponent<AudioSource>();
        audio.musicPlayer = audio.gameObject.AddComponent<AudioSource>();
        audio.audioObjectArray = new[] { "Beep", "Boost", "Death", "Attack", "GameOver", "Victory", "Music", "WakaWaka" }
            .Select(n => new AudioManager.AudioObject { clipName = n, audioClip = new AudioClip { name = n } }).ToArray();
        Thing("MenuMusic", 0, 0).AddComponent<MenuMusic>();
        Player(Colors.Red, 0, 0);
        Camera(Colors.Red);

        Pad<SinglePlayer>(Thing("SinglePlayer", 0, 5, "Single Player"));
        MultiPlayer multi = Pad<MultiPlayer>(Thing("MultiPlayer", -6, 0, "Multi Player"));
        // With BoxCollider2D as T, Pad adds two boxes to TurfWarLoad: the first is a trigger and
        // the returned one, kept in collide, is not.
        multi.collide = Pad<BoxCollider2D>(Hidden(Thing("TurfWarLoad", -6, 5, "Turf War")));
        multi.collide.gameObject.AddComponent<TurfWarLoad>();
        OnTriggerOverride effects = Pad<OnTriggerOverride>(Hidden(Thing("Effects", -6, -5, "Effects")));
        effects.ones = Thing("Ones", -6, -5, null, effects.transform).AddComponent<ParticleSystem>();
        effects.zeroes = Thing("Zeroes", -6, -5, null, effects.transform).AddComponent<ParticleSystem>();
        multi.collide2 = effects.GetComponent<BoxCollider2D>();

        OptionMenu options = Pad<OptionMenu>(Thing("OptionMenu", 6, 0, "Options"));
        options.canvas = Hidden(Thing("OptionsCanvas", 6, 3)).transform;
        Slider music = Thing("MusicSlider", 6, 3, null, options.canvas).AddComponent<Slider>();
        music.value = 1;
        music.gameObject.AddComponent<MusicSetter>();
        Slider sfx = Thing("SFXSlider", 6, 2, null, options.canvas).AddComponent<Slider>();
        sfx.value = 1;
        sfx.gameObject.AddComponent<SFXSetter>();

        Pad<QuitMenu>(Thing("QuitMenu", 0, -5, "Quit"));
        Thing("PauseMenu", 0, 0).AddComponent<MainMenu>().canvas = Hidden(Thing("PauseCanvas", 0, 0, "Paused")).transform;
    }

    static void ProgramFiles()
    {
        PlayerMover player = Player(Colors.Red, 0, 0);
        foreach (var (x, y) in new[] { (2, 2), (-2, 2), (-2, -2), (2, -2) })
        {
            Thing("Waypoint", x, y, null, player.transform).AddComponent<Waypoint>();
        }
        Scoreboard score = Thing("Scoreboard", -7, 6, "0").AddComponent<Scoreboard>();
        score.player = player;
        score.numbers = Enumerable.Range(0, 10).Select(d => Sprite(d.ToString())).ToArray();
        score.sRend10 = Thing("Tens", -8, 6, "0", score.transform).GetComponent<SpriteRenderer>();

        Uninfected unit = Body<Uninfected>(Host.Prefab("Uninfected"));
        unit.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite("Uninfected");
        (unit.redPrefab, unit.greenPrefab, unit.bluePrefab, unit.yellowPrefab) =
            (Follower(Colors.Red), Follower(Colors.Green), Follower(Colors.Blue), Follower(Colors.Yellow));
        SpawnNode node = Thing("SpawnNode", 5, 0).AddComponent<SpawnNode>();
        (node.spawnPrefab, node.spawnMax, node.spawnDelay) = (unit.gameObject, 3, 2);

        // The route is nested: the waypoint at (-8, -6) is a child of the one at (8, -6), and the
        // antivirus a child of it, stored as offsets (-16, 0) and then (8, 0), so moving the first
        // waypoint carries both.
        GameObject route = Thing("Waypoint", 8, -6).AddComponent<Waypoint>().gameObject;
        route = Thing("Waypoint", -8, -6, null, route.transform).AddComponent<Waypoint>().gameObject;
        Antivirus antivirus = Body<Antivirus>(Thing("Antivirus", 0, -6, "Antivirus", route.transform));
        (antivirus.aggroRange, antivirus.speed, antivirus.killCap) = (4, 2, 3);
        WaypointMove patrol = antivirus.gameObject.AddComponent<WaypointMove>();
        (patrol.moveState, patrol.moveSpeed, patrol.proximity) = (WaypointMove.MoveState.pingPong, 2, 0.5f);

        Camera(Colors.Red);
        Pad<DocumentLoad>(Thing("DocumentLoad", 0, 5, "My Documents"));
    }

    static Infected Follower(Colors color)
    {
        Infected follower = Body<Infected>(Host.Prefab("Virus " + color));
        follower.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite("Virus " + color);
        (follower.myColor, follower.speed, follower.aggroRange) = (color, 4, 3);
        (follower.stopDistance, follower.maxDistance) = (1.5f, 12);
        WaypointMove patrol = follower.gameObject.AddComponent<WaypointMove>();
        (patrol.moveState, patrol.moveSpeed, patrol.proximity) = (WaypointMove.MoveState.loop, 1, 0.5f);
        return follower;
    }

    static void MyDocuments()
    {
        Player(Colors.Red, 0, 0);
        Thing("TrojanSpaqwnpoint", 5, 0);
        Thing("TrojanSpawner", 0, 0).AddComponent<TrojanSpawner>().trojan =
            Pad<GrabTheTrigger>(Hidden(Thing("Trojan", 0, 0, "Trojan"))).gameObject;
    }

    static void TroJan()
    {
        Body<endlessRunnerControl>(Thing("Runner", -6, 0, "Runner"));
        // The Enemy prefab is a pad without Rigidbody2D, so its copies can touch the Runner, which
        // has one, but never each other.
        GameObject enemy = Pad<EndlessRunnerEnemy>(Host.Prefab("Enemy")).gameObject;
        enemy.AddComponent<SpriteRenderer>().sprite = Sprite("Enemy");
        Thing("EnemySpawner", 10, 0).AddComponent<EndlessRunnerSpawn>().objToSpawn = enemy;
        EndlessRunnerScore score = Thing("Score", 0, 5).AddComponent<EndlessRunnerScore>();
        score.scoreText = score.gameObject.AddComponent<Text>();
    }

    static void TurfWar()
    {
        Player(Colors.Red, -4, 0);
        Player(Colors.Blue, 4, 0, KeyCode.UpArrow, KeyCode.LeftArrow, KeyCode.DownArrow, KeyCode.RightArrow);
        FloorManager redTeam = Thing("RedFloor", 0, 0).AddComponent<FloorManager>();
        FloorManager blueTeam = Thing("BlueFloor", 0, 0).AddComponent<FloorManager>();
        (redTeam.myColor, blueTeam.myColor) = (Colors.Red, Colors.Blue);
        FloorManager white = Thing("WhiteFloor", 0, 0).AddComponent<FloorManager>();
        (white.myColor, white.redTeam, white.blueTeam) = (Colors.White, redTeam, blueTeam);
        white.redWin = Hidden(Thing("RedWins", 0, 4, "Red Wins"));
        white.blueWin = Hidden(Thing("BlueWins", 0, 4, "Blue Wins"));
        foreach (var (x, y) in new[] { (-2, 0), (0, 2), (2, 0) })
        {
            ColorChangingFloors tile = Pad<ColorChangingFloors>(Thing("Tile", x, y, "Tile White", white.transform));
            (tile.redTile, tile.blueTile, tile.greenTile, tile.yellowTile) =
                (Sprite("Tile Red"), Sprite("Tile Blue"), Sprite("Tile Green"), Sprite("Tile Yellow"));
        }
    }
}
