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
        Host.Frames(30, KeyCode.D);

        Assert.True(player.transform.position.x > 2);
        Assert.False(unit);
        Infected follower = Assert.Single(player.myViruses);
        Assert.Equal(Colors.Red, follower.myColor);
        Assert.Equal(player.transform, follower.transform.parent);
    }
}
