/*
 * Tests the turf-war, endless-runner, trojan, waypoint, load-screen and second-controller
 * components. Each test builds its objects with the GameTest helpers, advances Host frames and
 * then checks positions, sprites, flags, recorded sounds or the active scene. TurfWar is the
 * shared setup for the two turf-war tests, and Step is how a player reaches a tile during them.
 * Every timing in the assertions assumes sixty frames to one simulated second: for example, a
 * one-second timer fires between frame 59 and frame 61.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameModeTests : GameTest
{
    /// <summary>
    /// The judging manager is kept so the tests can reach its team links and its win screens.
    /// </summary>
    FloorManager white;
    /// <summary>
    /// Step moves these players onto tiles. Red starts at (-5,5) and blue at (5,5), both five units
    /// above the tile row, so no tile is touched until a step.
    /// </summary>
    PlayerMover red, blue;

    /// <summary>
    /// Builds a turf war with the given number of trigger tiles. Tile i sits at (3i,0): with three
    /// tiles they are at x 0, 3 and 6, too far apart for one player box to touch two of them.
    /// </summary>
    ColorChangingFloors[] TurfWar(int tiles)
    {
        // The sound bank must exist so that the Victory clip can be played and then counted by
        // Played.
        Audio();
        red = Player(Colors.Red, -5, 5);
        blue = Player(Colors.Blue, 5, 5);
        // The white manager updates first, so it judges before the team managers count this frame.
        white = Add<FloorManager>("WhiteFloor");
        (FloorManager redTeam, FloorManager blueTeam) = (Add<FloorManager>("RedFloor"), Add<FloorManager>("BlueFloor"));
        (redTeam.myColor, blueTeam.myColor) = (Colors.Red, Colors.Blue);
        (white.myColor, white.redTeam, white.blueTeam) = (Colors.White, redTeam, blueTeam);
        (white.redWin, white.blueWin) = (Hidden("RedWins"), Hidden("BlueWins"));
        // Each tile is a trigger pad with no body, so only a player's Rigidbody2D produces the
        // contact.
        ColorChangingFloors[] made = Enumerable.Range(0, tiles).Select(i => Pad<ColorChangingFloors>("Tile", i * 3)).ToArray();
        foreach (ColorChangingFloors tile in made)
        {
            // The assertions compare sprite names, so white, red and blue each get their own name.
            tile.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Tile White" };
            (tile.redTile, tile.blueTile) = (new Sprite { name = "Tile Red" }, new Sprite { name = "Tile Blue" });
            // SetParent keeps the world position by default, so tile 1 stays at (3,0,0), which the
            // first test checks.
            tile.transform.SetParent(white.transform);
        }
        // One frame lets every component start up before any player moves.
        Host.Frame();
        return made;
    }

    /// <summary>
    /// Teleports the player rather than walking it. The following frame lets physics report the new
    /// overlap.
    /// </summary>
    static void Step(PlayerMover player, Component onto)
    {
        player.transform.position = onto.transform.position;
        Host.Frame();
    }

    [Fact]
    public void TouchedTilesTakeThePlayersColourAndTheBiggerTeamWinsOnce()
    {
        // Red paints two tiles and blue paints one, so the count is 2 to 1 and red should win.
        ColorChangingFloors[] tiles = TurfWar(3);
        Step(red, tiles[0]);
        Step(red, tiles[1]);
        Step(blue, tiles[2]);
        // The extra frames give the managers time to count and judge. The single Victory sound
        // checked below shows that a win is declared only once across those frames.
        Host.Frames(3);
        Assert.Equal("Tile Red", tiles[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((Colors.Red, Colors.Blue), (tiles[1].myColor, tiles[2].myColor));
        // The player's tilesOwned is the very same object as the white manager's red team manager.
        Assert.Same(red.tilesOwned, white.redTeam);
        Assert.Equal(new Vector3(3, 0, 0), tiles[1].transform.position);
        Assert.True(white.redWin.activeSelf);
        Assert.False(white.blueWin.activeSelf);
        Assert.Equal(1, Played("Victory"));
    }

    [Fact]
    public void ATieShowsNoWinScreen()
    {
        // Each team paints one tile, so the count is 1 to 1 and neither win screen may appear.
        ColorChangingFloors[] tiles = TurfWar(2);
        Step(red, tiles[0]);
        Step(blue, tiles[1]);
        Host.Frames(3);
        Assert.False(white.redWin.activeSelf || white.blueWin.activeSelf);
        Assert.Equal(0, Played("Victory"));
    }

    [Fact]
    public void RunnerChangesLaneEnemiesRunLeftAndOneHitEndsTheScore()
    {
        // The runner gets a box and a body so that enemy triggers can hit it. The enemy itself is
        // a trigger with no body.
        endlessRunnerControl runner = Solid(Add<endlessRunnerControl>("Runner", -4, 0));
        EndlessRunnerEnemy enemy = Solid(Host.Prefab("Enemy").AddComponent<EndlessRunnerEnemy>(), trigger: true);
        // This enemy runs at y=5, well above the lanes, so it never meets the runner and only
        // shows how enemies move.
        EndlessRunnerEnemy lone = Object.Instantiate(enemy, new Vector3(4, 5, 0), default);
        // The spawner at (4,0) copies the enemy prefab into the runner's lane.
        Add<EndlessRunnerSpawn>("EnemySpawner", 4, 0).objToSpawn = enemy.gameObject;
        EndlessRunnerScore score = Add<EndlessRunnerScore>("Score");
        score.scoreText = score.gameObject.AddComponent<Text>();
        // W moves the runner up one lane, from y=0 to y=1, within a single frame.
        Host.Frame(KeyCode.W);
        Assert.Equal(1, runner.transform.position.y);
        Host.Frame(KeyCode.S);
        Assert.Equal(0, runner.transform.position.y);
        // After two frames the text reads "Score: 2", which shows the score rising by one each
        // frame.
        Assert.Equal("Score: 2", score.scoreText.text);

        // After 299 frames in all, about five seconds, the lone enemy must be left of 4 - 9.8 =
        // -5.8. It therefore moves left at roughly two units per second or more.
        Host.Frames(297);
        Assert.True(lone);
        Assert.True(lone.transform.position.x < 4 - 2 * 4.9f);
        // By this point a spawned enemy has hit the runner. After 1299 frames the score stays at
        // 1200 or below, so the score stopped counting when the runner was hit.
        Host.Frames(1000);
        Assert.False(lone || runner);
        Assert.InRange(score.score, 3, 1200);
        Assert.Equal("Score: " + score.score, score.scoreText.text);
    }

    [Fact]
    public void RunnerCannotLeaveTheThreeLanes()
    {
        endlessRunnerControl runner = Add<endlessRunnerControl>("Runner");
        // The keyless frame between presses keeps each press separate from the one before it.
        for (int i = 0; i < 3; i++)
        {
            Host.Frame(KeyCode.W);
            Host.Frame();
        }
        // Three presses up from y=0 stop at 1, and four presses down from there stop at -1, so y
        // is held to -1, 0 or 1.
        Assert.Equal(1, runner.transform.position.y);
        for (int i = 0; i < 4; i++)
        {
            Host.Frame(KeyCode.S);
            Host.Frame();
        }
        Assert.Equal(-1, runner.transform.position.y);
    }

    [Fact]
    public void TrojanShowsAtItsSpawnPointInMyDocumentsAndTouchingItLoadsTheRunner()
    {
        GameObject trojan = null;
        // The builder runs when this scene is loaded, so the spawner starts inside the loaded
        // scene.
        Host.Register("MyDocuments 1", () =>
        {
            // The trojan later appears at this object's position, (5,1,0). The object's name is
            // kept exactly as it is written.
            new GameObject("TrojanSpaqwnpoint").transform.position = new Vector3(5, 1, 0);
            TrojanSpawner spawner = Add<TrojanSpawner>("TrojanSpawner");
            // With a one-second timer, the trojan is still hidden after 59 frames and is showing
            // after 61.
            spawner.trojanSpawnTimer = 1;
            trojan = spawner.trojan = Pad<GrabTheTrigger>("Trojan").gameObject;
            trojan.SetActive(false);
        });
        // An empty scene is registered so that loading "Tro-Jan" can succeed.
        Host.Register("Tro-Jan", () => { });
        Host.Load("MyDocuments 1");
        Host.Frames(59);
        Assert.False(trojan.activeSelf);
        Host.Frames(2);
        Assert.True(trojan.activeSelf);
        Assert.Equal(new Vector3(5, 1, 0), trojan.transform.position);
        // The moved trojan stays where it was put, so the spawner places it only once.
        trojan.transform.position = new Vector3(8, 1, 0);
        Host.Frames(2);
        Assert.Equal(new Vector3(8, 1, 0), trojan.transform.position);
        // A player placed on the trojan's trigger loads the runner scene within two frames.
        Player(x: 8, y: 1);
        Host.Frames(2);
        Assert.Equal("Tro-Jan", Scene);
    }

    [Fact]
    public void PatrolWalksTheWaypointsOfItsPlayerOrParentsFromATenthOfASecond()
    {
        // The waypoint is a child of the player, and the guard, one of that player's followers,
        // ends up with that waypoint alone.
        PlayerMover player = Player(x: 20);
        Waypoint mark = Add<Waypoint>("Waypoint", 20, 2);
        mark.transform.SetParent(player.transform);
        WaypointMove guard = Followers(player, 1)[0].gameObject.AddComponent<WaypointMove>();

        // The antivirus sits under near, and near sits under far. The patrol then lists its
        // waypoints from the closest parent outward: near, then far.
        Waypoint far = Add<Waypoint>("Far", 6, 0);
        Waypoint near = Add<Waypoint>("Near", 3, 0);
        near.transform.SetParent(far.transform);
        Antivirus antivirus = Add<Antivirus>("Antivirus");
        antivirus.transform.SetParent(near.transform);
        antivirus.killCap = 1;
        WaypointMove patrol = antivirus.gameObject.AddComponent<WaypointMove>();
        (patrol.moveState, patrol.moveSpeed, patrol.proximity) = (WaypointMove.MoveState.pingPong, 6, 0.2f);
        // Standard error is captured so that an exception logged during the first six frames, a
        // tenth of a second, fails the test.
        System.IO.TextWriter error = System.Console.Error;
        var log = new System.IO.StringWriter();
        System.Console.SetError(log);
        Host.Frames(6);
        System.Console.SetError(error);
        Assert.DoesNotContain("Exception", log.ToString());
        // During that first tenth of a second the antivirus has not moved from x=0.
        Assert.Equal(0, antivirus.transform.position.x);
        // At speed 6, half a second covers 0 to 3 and the next half covers 3 to 6. Ping-pong mode
        // then turns it back, so it is heading backward and lies between 5 and 6.1.
        Host.Frames(60);
        Assert.Equal(new[] { near, far }, patrol.waypoints);
        Assert.Equal(new[] { mark }, guard.waypoints);
        Assert.False(patrol.isMovingForward);
        Assert.InRange(antivirus.transform.position.x, 5, 6.1f);
    }

    [Fact]
    public void PatrolTurnsAtBothEndsWrapsOrStopsByItsMode()
    {
        // The three waypoints are one unit apart along x, from 0 to 2.
        Waypoint[] line = { Add<Waypoint>("A", 0, 0), Add<Waypoint>("B", 1, 0), Add<Waypoint>("C", 2, 0) };
        // Each walker is named after its mode, for identification only.
        WaypointMove[] walkers = new[] { WaypointMove.MoveState.loop, WaypointMove.MoveState.pingPong, WaypointMove.MoveState.stopAtEnd }
            .Select(state => Add<WaypointMove>(state.ToString())).ToArray();
        foreach (WaypointMove walker in walkers)
        {
            (walker.waypoints, walker.moveSpeed, walker.proximity) = (line, 6, 0.2f);
        }
        (walkers[0].moveState, walkers[1].moveState, walkers[2].moveState) =
            (WaypointMove.MoveState.loop, WaypointMove.MoveState.pingPong, WaypointMove.MoveState.stopAtEnd);
        // Half a second at speed 6 covers three units, more than the two-unit line. By then loop
        // has wrapped to waypoint 0, ping-pong has turned back and stop-at-end has halted.
        Host.Frames(30);
        Assert.Equal(0, walkers[0].currentWaypoint);
        Assert.False(walkers[1].isMovingForward);
        Assert.False(walkers[2].isMoving);
        // 22 more frames bring ping-pong back to the start and turned forward again, while
        // stop-at-end stays near x=2.
        Host.Frames(22);
        Assert.True(walkers[1].isMovingForward);
        Assert.InRange(walkers[2].transform.position.x, 1.8f, 2.2f);
    }

    [Fact]
    public void LoadScreenCameraMovesFromTwoToOneAfterItsTime()
    {
        // With a one-second change time the camera is still at two after 60 frames and is at one
        // after 62.
        loadscreen screen = Add<loadscreen>("Camera");
        (screen.one, screen.two, screen.timetochange) = (new GameObject("One").transform, new GameObject("Two").transform, 1);
        screen.two.position = new Vector3(0, 5, 0);
        Host.Frames(60);
        Assert.Equal(screen.two.position, screen.transform.position);
        Host.Frames(2);
        Assert.Equal(screen.one.position, screen.transform.position);
    }

    [Fact]
    public void SecondControllersLeftStickMovesTheObject()
    {
        Controller1 controller = Add<Controller1>("PlayerTwo");
        controller.speed = 3;
        // The axis stays held at 1 for every frame. At speed 3 for one second the object moves
        // three units along x, and the range allows for the sum of frame steps.
        Host.Axes["LeftJoystickX_P2"] = 1;
        Host.Frames(60);
        Assert.InRange(controller.transform.position.x, 2.99f, 3.01f);
        Assert.Equal(0, controller.transform.position.y);
    }
}
