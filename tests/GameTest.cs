/*
 * Gives the test classes a common base. The constructor resets Host, and the static helpers build
 * GameObjects with the fields an inspector would otherwise set. Add is the root helper that places
 * a named object at (x,y,0). The other helpers add colliders, bodies or inactivity on top of it,
 * or preset the gameplay numbers that the tests' timings and distances depend on. Played and Scene
 * read back the sounds recorded by Host and the name of the active scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test afresh and builds the few objects it needs, as an inspector would set them.</summary>
public abstract class GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a reset engine.
    /// </summary>
    protected GameTest() => Host.Reset();

    protected static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        return g.AddComponent<T>();
    }

    /// <summary>Gives the object a box, and a body unless it is a trigger.</summary>
    protected static T Solid<T>(T c, bool trigger = false) where T : Component
    {
        // A solid object gets a Rigidbody2D and a trigger gets none. Unity reports trigger
        // contacts only when one of the two colliders has a body, so players reach pads and tiles
        // through their own body.
        c.gameObject.AddComponent<BoxCollider2D>().isTrigger = trigger;
        if (!trigger)
        {
            c.gameObject.AddComponent<Rigidbody2D>();
        }
        return c;
    }

    protected static AudioManager Audio()
    {
        AudioManager audio = Add<AudioManager>("AudioManager");
        // Two separate sources let the music volume and the effects volume be set and checked
        // independently.
        audio.SFXPlayer = audio.gameObject.AddComponent<AudioSource>();
        audio.musicPlayer = audio.gameObject.AddComponent<AudioSource>();
        // Every clip is named after its key, so Played can count plays by name.
        audio.audioObjectArray = new[] { "Beep", "Boost", "Death", "Attack", "GameOver", "Victory", "Music", "WakaWaka" }
            .Select(n => new AudioManager.AudioObject { clipName = n, audioClip = new AudioClip { name = n } }).ToArray();
        return audio;
    }

    /// <summary>
    /// Counts the sounds Host recorded whose clip name matches exactly.
    /// </summary>
    protected static int Played(string clip) => Host.Sounds.Count(s => s.clip == clip);

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>
    /// A pad is a trigger box with no body; the player's body is what sets off its contact.
    /// </summary>
    protected static T Pad<T>(string name, float x = 0, float y = 0) where T : Component, new()
        => Solid(Add<T>(name, x, y), trigger: true);

    /// <summary>
    /// Starts inactive, so a test can check that the code under test shows it.
    /// </summary>
    protected static GameObject Hidden(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Base speed 6 and boosted speed 12 are what the movement and boost assertions expect. The
    /// Animator fills animWalk.
    /// </summary>
    protected static PlayerMover Player(Colors color = Colors.Red, float x = 0, float y = 0)
    {
        PlayerMover player = Solid(Add<PlayerMover>("Player", x, y));
        player.myColor = color;
        player.baseSpeed = 6;
        player.boostedSpeed = 12;
        player.maxViruses = 19;
        player.animWalk = player.gameObject.AddComponent<Animator>();
        return player;
    }

    /// <summary>
    /// Built on a Host prefab so that copies can be instantiated. Stop distance 1.5 sets where a
    /// follower halts near its player, and max distance 20 is crossed when a test moves a follower
    /// 25 units away.
    /// </summary>
    protected static Infected FollowerPrefab(Colors color)
    {
        Infected follower = Host.Prefab("Follower").AddComponent<Infected>();
        Solid(follower).gameObject.AddComponent<SpriteRenderer>();
        follower.myColor = color;
        follower.speed = 3;
        follower.aggroRange = 4;
        follower.stopDistance = 1.5f;
        follower.maxDistance = 20;
        return follower;
    }

    /// <summary>Makes followers at the player, and runs the frame in which they join it.</summary>
    protected static Infected[] Followers(PlayerMover player, int count)
    {
        // The followers take the player's colour.
        Infected prefab = FollowerPrefab(player.myColor);
        Infected[] made = Enumerable.Range(0, count)
            .Select(_ => Object.Instantiate(prefab, player.transform.position, default)).ToArray();
        // One frame lets the new copies, made at the player's position, join that player.
        Host.Frame();
        return made;
    }

    protected static Kamikaze ShotPrefab()
    {
        // A trigger with no body. Speed 6 means three units in half a second, which the shot test
        // expects.
        Kamikaze shot = Solid(Host.Prefab("Kamikaze").AddComponent<Kamikaze>(), trigger: true);
        shot.speed = 6;
        return shot;
    }

    /// <summary>An antivirus under a parent, as it must sit.</summary>
    protected static Antivirus Antivirus(float x, float y)
    {
        Antivirus antivirus = Solid(Add<Antivirus>("Antivirus", x, y));
        // Placed under a fresh parent, because the kill-cap test expects the parent to go with the
        // antivirus.
        antivirus.transform.SetParent(new GameObject("Parent").transform);
        (antivirus.aggroRange, antivirus.speed, antivirus.killCap) = (3, 3, 2);
        return antivirus;
    }

    /// <summary>
    /// Both coloured prefabs are set, so Infect can choose by the infecting colour.
    /// </summary>
    protected static Uninfected Unit(float x, float y)
    {
        Uninfected unit = Solid(Add<Uninfected>("Uninfected", x, y));
        unit.redPrefab = FollowerPrefab(Colors.Red);
        unit.bluePrefab = FollowerPrefab(Colors.Blue);
        return unit;
    }
}
