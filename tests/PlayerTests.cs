/*
 * Covers player movement and infection, followed by the player rules: boost, explosion, shots, the
 * follower cap, losing, follower behaviour, the antivirus, the camera, the scoreboard and the
 * spawner. Each test builds its scene with the GameTest helpers, advances Host frames and counts
 * recorded sounds by name through Played. Followers joins new followers to a player in one frame,
 * and many of the assertions rely on that.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void PlayerMovesWithItsKeysAndInfectsAUnitIntoAFollower()
    {
        Audio();
        PlayerMover player = Player();
        Uninfected unit = Unit(2, 0);
        // Holding D for half a second at speed 6 carries the player about three units, past the
        // unit at x=2, which turns into the player's single red child follower.
        Host.Frames(30, KeyCode.D);

        Assert.True(player.transform.position.x > 2);
        Assert.False(unit);
        Infected follower = Assert.Single(player.myViruses);
        Assert.Equal(Colors.Red, follower.myColor);
        Assert.Equal(player.transform, follower.transform.parent);
    }
}

public class PlayerRuleTests : GameTest
{
    [Fact]
    public void BoostAndExplosionNeedTheirFollowersAndCooldownAndBoostEnds()
    {
        Audio();
        PlayerMover player = Player();
        (player.boostRequirement, player.boostLength, player.boostCooldown) = (2, 1, 5);
        (player.explosionRequirement, player.explosionCooldown) = (3, 5);
        // With a single follower, neither boost nor explosion happens: the speed stays at base and
        // the follower remains.
        Followers(player, 1);
        Host.Frame(KeyCode.LeftShift);
        Host.Frame(KeyCode.E);
        Assert.Equal(player.baseSpeed, player.speed);
        Assert.Single(player.GetComponentsInChildren<Infected>());

        // Eight followers now allow both actions. The second Shift and the second E fall within
        // the cooldowns and do nothing, so 8 followers drop to 3, with one Boost sound and five
        // Death sounds.
        Followers(player, 7);
        Host.Frame(KeyCode.LeftShift);
        Assert.Equal(player.boostedSpeed, player.speed);
        Host.Frame(KeyCode.E);
        Host.Frame(KeyCode.LeftShift);
        Host.Frame(KeyCode.E);
        Assert.Equal(3, player.GetComponentsInChildren<Infected>().Length);
        Assert.Equal(1, Played("Boost"));
        Assert.Equal(5, Played("Death"));
        // The boost began 61 frames ago, more than its one-second length, so the speed is back at
        // base.
        Host.Frames(58);
        Assert.Equal(player.baseSpeed, player.speed);
    }

    [Fact]
    public void ShotSpendsTheNewestFollowerAndFliesTheLastMoveDirection()
    {
        Audio();
        PlayerMover player = Player();
        player.kamikazePrefab = ShotPrefab().gameObject;
        Infected[] followers = Followers(player, 2);
        // W makes up the last move direction. The shot then flies straight up for 30 frames at
        // speed 6, which is three units.
        Host.Frame(KeyCode.W);
        Vector3 from = player.transform.position;
        Host.Frame(KeyCode.Space);
        Host.Frames(29);
        Kamikaze shot = Object.FindObjectOfType<Kamikaze>();
        Assert.Equal(from.x, shot.transform.position.x);
        Assert.InRange(shot.transform.position.y - from.y, 2.99f, 3.01f);
        Assert.Equal(1, Played("Attack"));
        // The newest follower is spent on the shot and the oldest follower stays.
        Assert.True(followers[0]);
        Assert.False(followers[1]);
    }

    [Fact]
    public void PastMaxVirusesTheOldestGoesAndLoseRemovesThePlayer()
    {
        Audio();
        PlayerMover player = Player();
        // With a cap of 2, the third follower pushes out the oldest one on the next frame, playing
        // one Death sound.
        player.maxViruses = 2;
        Infected[] followers = Followers(player, 3);
        Host.Frame();
        Assert.False(followers[0]);
        Assert.True(followers[1] && followers[2]);
        Assert.Equal(1, Played("Death"));
        player.Lose();
        Host.Frame();
        Assert.False(player);
        Assert.Equal(2, Played("Death"));
    }

    [Fact]
    public void FollowerStopsNearItsPlayerThenChasesAUnitInRangeAndInfectsIt()
    {
        Audio();
        PlayerMover player = Player();
        // The follower starts four units from the player, within aggro range, and settles between
        // 1.4 and 1.5 away, near its stop distance.
        Infected follower = Object.Instantiate(FollowerPrefab(Colors.Red), new Vector3(4, 0, 0), default);
        Host.Frames(120);
        Assert.InRange(follower.transform.position.x, 1.4f, 1.5f);
        // The unit is within four units of the resting follower, so the follower chases it and
        // infects it. The player then has two followers.
        Uninfected unit = Unit(4, 0);
        Host.Frames(60);
        Assert.False(unit);
        Assert.Equal(2, player.GetComponentsInChildren<Infected>().Length);
    }

    [Fact]
    public void RivalsRemoveEachOtherAndAStrayOrCleansedFollowerGoes()
    {
        Audio();
        PlayerMover red = Player(Colors.Red);
        Player(Colors.Blue, 0, 6);
        // The rival followers are one unit apart between their players, and within 30 frames both
        // are gone.
        Infected redOne = Object.Instantiate(FollowerPrefab(Colors.Red), new Vector3(0, 2.5f, 0), default);
        Infected blueOne = Object.Instantiate(FollowerPrefab(Colors.Blue), new Vector3(0, 3.5f, 0), default);
        Host.Frames(30);
        Assert.False(redOne || blueOne);

        Infected[] mine = Followers(red, 2);
        // At 25 units from its player, beyond the max distance of 20, the follower is removed.
        mine[0].transform.position = new Vector3(0, -25, 0);
        Host.Frame();
        Assert.False(mine[0]);
        mine[1].Cleanse();
        Host.Frame();
        Assert.False(mine[1]);
        // Four Death sounds in all: the two rivals, the stray follower and the cleansed one.
        Assert.Equal(4, Played("Death"));
    }

    [Fact]
    public void InfectReplacesTheUnitWithThePrefabOfTheInfectorsColour()
    {
        Player(Colors.Blue, 5, 5);
        Uninfected unit = Unit(1, 2);
        Host.Frame();
        // Infect makes the blue follower at the unit's position at once, while the unit itself is
        // gone only after the next frame.
        unit.Infect(Colors.Blue);
        Infected infected = Assert.Single(Object.FindObjectsOfType<Infected>());
        Assert.Equal(Colors.Blue, infected.myColor);
        Assert.Equal(new Vector3(1, 2, 0), infected.transform.position);
        Host.Frame();
        Assert.False(unit);
    }

    [Fact]
    public void AntivirusChasesAPlayerInRangeDropsItBeyondAndMakesItLose()
    {
        Audio();
        // At 2.5 units the player is inside aggro range 3, so the antivirus chases it and moves
        // toward +x. At 20 units the chase stops.
        PlayerMover player = Player(x: 2.5f);
        Antivirus antivirus = Antivirus(0, 0);
        Host.Frames(5);
        Assert.True(antivirus.isChasing && antivirus.transform.position.x > 0);
        player.transform.position = new Vector3(20, 0, 0);
        Host.Frame();
        Assert.False(antivirus.isChasing);
        // Two units away, the antivirus reaches the player within a second, and the player loses.
        player.transform.position = antivirus.transform.position + new Vector3(2, 0, 0);
        Host.Frames(60);
        Assert.False(player);
        Assert.Equal(1, Played("Death"));
    }

    [Fact]
    public void AntivirusTakesAFollowerBeforeThePlayerAndGoesWithItsParentAtKillCap()
    {
        Audio();
        PlayerMover player = Player();
        Infected follower = Followers(player, 1)[0];
        // The player survives and the follower is gone, even though the follower sits farther from
        // the antivirus than the player does.
        follower.transform.position = new Vector3(-1.2f, 0, 0);
        Antivirus antivirus = Antivirus(2.5f, 0);
        antivirus.killCap = 1;
        Host.Frames(60);
        Assert.True(player);
        Assert.False(follower);

        GameObject parent = antivirus.transform.parent.gameObject;
        // A new follower placed on the antivirus ends it together with its parent within three
        // frames, bringing the total to three Death sounds.
        Object.Instantiate(FollowerPrefab(Colors.Red), antivirus.transform.position, default);
        Host.Frames(3);
        Assert.False(antivirus || parent);
        Assert.Equal(3, Played("Death"));
    }

    [Fact]
    public void ShotRemovesAnAntivirusItHitsAndIsGoneAfterItsTimer()
    {
        Audio();
        Kamikaze prefab = ShotPrefab();
        Antivirus antivirus = Antivirus(3, 0);
        Kamikaze shot = Object.Instantiate(prefab, Vector3.zero, default);
        // The shot flies along +x into the antivirus at x=3, and both vanish. The other shot flies
        // away at y=5, survives one second, and is gone within four more.
        shot.Attack(new Vector3(1, 0, 0));
        Kamikaze miss = Object.Instantiate(prefab, new Vector3(0, 5, 0), default);
        miss.Attack(new Vector3(-1, 0, 0));
        Host.Frames(60);
        Assert.False(antivirus || shot);
        Assert.True(miss);
        Host.Frames(240);
        Assert.False(miss);
    }

    [Fact]
    public void CameraFollowsItsPlayerAndShowsGameOverWhenNoneIsLeft()
    {
        Audio();
        PlayerMover player = Player(x: 2);
        CameraFollow camera = Add<CameraFollow>("Camera");
        (camera.myColor, camera.offset) = (Colors.Red, new Vector3(0, 0, -10));
        camera.gameOverScreen = Hidden("GameOverScreen");
        Host.Frames(2);
        // The camera sits at the player's position plus the offset: (2,0,0) + (0,0,-10).
        Assert.Equal(new Vector3(2, 0, -10), camera.transform.position);
        // With no red player left, the camera shows its game-over screen and plays GameOver once.
        player.Lose();
        Host.Frames(3);
        Assert.True(camera.gameOverScreen.activeSelf);
        Assert.Equal(1, Played("GameOver"));
    }

    [Fact]
    public void ScoreboardShowsTheFollowerCountWithDigitSprites()
    {
        PlayerMover player = Player();
        Scoreboard board = Add<Scoreboard>("Scoreboard");
        SpriteRenderer units = board.gameObject.AddComponent<SpriteRenderer>();
        board.sRend10 = Add<SpriteRenderer>("Tens");
        board.player = player;
        // Sprite i is named "i", so the assertions read the digit that each renderer shows.
        board.numbers = Enumerable.Range(0, 10).Select(d => new Sprite { name = d.ToString() }).ToArray();
        Followers(player, 3);
        // Three followers show "3" on the units digit and hide the tens digit. Nine more make 12,
        // which shows "1" and "2".
        Host.Frame();
        Assert.Equal("3", units.sprite.name);
        Assert.False(board.sRend10.enabled);
        Followers(player, 9);
        Host.Frame();
        Assert.Equal(("1", "2"), (board.sRend10.sprite.name, units.sprite.name));
        Assert.True(board.sRend10.enabled);
    }

    [Fact]
    public void SpawnerMakesItsPrefabEveryDelayUpToItsMax()
    {
        SpawnNode node = Add<SpawnNode>("SpawnNode", 3, 0);
        (node.spawnPrefab, node.spawnMax, node.spawnDelay) = (Host.Prefab("Unit"), 2, 1);
        // With a one-second delay and a maximum of 2, 150 frames make two copies at the node's
        // position, and 120 more frames add none.
        Host.Frames(150);
        Assert.Equal(2, node.spawnedObjects.Count);
        Assert.Equal(new Vector3(3, 0, 0), node.spawnedObjects[0].transform.position);
        Host.Frames(120);
        Assert.Equal(2, node.spawnedObjects.Count);
        // 30 frames after one copy is destroyed, the list holds a single entry, so dead entries
        // are dropped. 40 more frames, 70 since the loss, bring it back to two live copies.
        Object.Destroy(node.spawnedObjects[0]);
        Host.Frames(30);
        Assert.Single(node.spawnedObjects);
        Host.Frames(40);
        Assert.Equal(2, node.spawnedObjects.Count(g => g));
    }
}
