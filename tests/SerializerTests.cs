/*
 * Checks that Player and NavMeshFollowPlayer settings survive a write and read through Stride's
 * binary serialization, using one shared round-trip helper.
 */
using System.IO;
using Spooky_Scary_Maze;
using Stride.Core.DataSerializers;
using Stride.Core.Serialization;
using Stride.Engine;
using Xunit;

namespace Spooky_Scary_Maze.Tests;

public class SerializerTests
{
    static T RoundTrip<T>(T script)
    {
        var stream = new MemoryStream();
        new BinarySerializationWriter(stream).Write(script);
        // Rewinds the stream so the reader starts at the written data instead of its end.
        stream.Position = 0;
        return new BinarySerializationReader(stream).Read<T>();
    }

    [Fact]
    public void ScriptSettingsComeBackThroughTheGameSerializers()
    {
        var player = new Player { walkSpeed = 7, maxStamina = 80, currentScene = new UrlReference<Scene>("Maze2") };
        player.health = 60;
        var follower = new NavMeshFollowPlayer { walkSpeed = 3, maxDistanceToPlayer = 20, waypointsVisible = true };

        // Confirms the default selector resolves Player to Spooky_Scary_Maze_PlayerSerializer
        // before the round trip relies on it.
        Assert.IsType<Spooky_Scary_Maze_PlayerSerializer>(SerializerSelector.Default.GetSerializer(typeof(Player)));
        var playerCopy = RoundTrip(player);
        Assert.Equal((7f, 80f, 60f, "Maze2"), (playerCopy.walkSpeed, playerCopy.maxStamina, playerCopy.health, playerCopy.currentScene.Url));
        var followerCopy = RoundTrip(follower);
        // minDistanceToPlayer is never set, so the expected 1 must come from the follower's own
        // default surviving the round trip.
        Assert.Equal((3f, 20f, true, 1f), (followerCopy.walkSpeed, followerCopy.maxDistanceToPlayer, followerCopy.waypointsVisible, followerCopy.minDistanceToPlayer));
    }
}
