/*
 * Runs the example maze scene through Program.Run input lines and checks the game's behaviour
 * frame by frame. xUnit builds a fresh GameTests instance for each test, so every test starts from
 * its own newly built game and scene. Tests place entities by assigning Transform.Position between
 * runs and read results from script fields, components and named UI elements. A key held on
 * consecutive lines is not pressed again, so a line without the key is needed between two presses.
 */
using System;
using System.Linq;
using Spooky_Scary_Maze.Example;
using Stride.Core.Mathematics;
using Stride.Engine;
using Stride.Media;
using Stride.Physics;
using Stride.UI;
using Stride.UI.Controls;
using Xunit;

namespace Spooky_Scary_Maze.Tests;

/// <summary>Each feature of the game, on the example's scene run by the stand-in frame step.</summary>
public class GameTests
{
    readonly Game game = Program.CreateGame();

    /// <summary>
    /// These helpers look entities up by name on each use, so after a scene reload they return the
    /// new scene's entities.
    /// </summary>
    Entity Find(string name) => Program.Find(game, name);
    Player Player => Find("Player").Get<Player>();
    Vector3 PlayerPosition => Find("Player").Transform.Position;
    Entity Skeleton => Find("Skeleton");

    void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Run(game, line);
        }
    }

    [Fact]
    public void SkeletonChasesThePlayerOnlyWithinItsRange()
    {
        // The player at the origin sits at offset (-6, 0, 8) from the skeleton, 10 units away.
        // Velocity (-3, 0, 4) is speed 5 along that offset, the facing (-0.6, 0, 0.8) is the same
        // direction normalized, and the straight path gives two waypoints.
        Skeleton.Transform.Position = new Vector3(6, 0, -8);
        Run("1");
        var follower = Skeleton.Get<NavMeshFollowPlayer>();
        Assert.Equal(2, follower.waypoints.Count);
        Assert.Equal(2, Find("Waypoints").GetChildren().Count(sphere => sphere.Get<ModelComponent>().Enabled));
        var velocity = Skeleton.Get<RigidbodyComponent>().LinearVelocity;
        Assert.Equal(new Vector3(-3, 0, 4), velocity, new Vector3Comparer());
        Assert.Equal(new Vector3(-0.6f, 0, 0.8f), Vector3.Transform(-Vector3.UnitZ, Skeleton.Transform.Rotation), new Vector3Comparer());

        // Seventy units is beyond the chase range and 0.5 is inside the minimum distance, so in
        // both cases the skeleton stays put with no waypoints.
        foreach (var position in new[] { new Vector3(0, 0, -70), new Vector3(0, 0, -0.5f) })
        {
            Skeleton.Transform.Position = position;
            Run("1");
            Assert.Empty(follower.waypoints);
            Assert.Equal(position, Skeleton.Transform.Position);
        }
    }

    [Fact]
    public void PlayerWalksWhereTheMouseTurnedItWithFootsteps()
    {
        // One frame turns with the mouse, then W is held for one second; the player ends near
        // (2.88, 0, -5.27), 6 units out, with the camera child pitched 75 degrees.
        Run("1 mouse:0.5,-5", "60 W");
        Assert.Equal(new Vector3(6 * MathF.Sin(-0.5f) * -1, 0, -6 * MathF.Cos(0.5f)), PlayerPosition, new Vector3Comparer(0.15f));
        Assert.Equal(Quaternion.RotationX(MathUtil.DegreesToRadians(75)), Find("Player").GetChild(0).Transform.Rotation);
        Assert.Equal(PlayState.Playing, Find("Player").Get<AudioEmitterComponent>()["Footstep"].PlayState);
    }

    [Fact]
    public void RunningDrainsStaminaThatRegeneratesTwoSecondsAfter()
    {
        Skeleton.Transform.Position = new Vector3(0, 0, -70);
        // One second of running covers 10 units and spends 15 stamina; after 170 idle frames,
        // about 2.8 s, stamina is back at 100.
        Run("60 LeftShift W");
        Assert.Equal(-10, PlayerPosition.Z, 0.2);
        Assert.Equal(85, Player.stamina, 0.5);
        Run("110");
        Assert.Equal(85, Player.stamina, 0.5);
        Run("60");
        Assert.Equal(100, Player.stamina);

        // With no stamina, Shift no longer runs, so the next second covers only 6 units, from -10
        // to -16.
        Player.stamina = 0;
        Run("60 LeftShift W");
        Assert.Equal(-16, PlayerPosition.Z, 0.2);
    }

    [Fact]
    public void PlayerJumpsOnlyFromTheFloorAndLands()
    {
        // Space in the very first frame does nothing, because the floor contact only appears after
        // that frame's physics.
        Run("1 Space");
        Assert.Equal(0, PlayerPosition.Y);
        Run("1", "1 Space");
        Assert.True(PlayerPosition.Y > 0);
        Run("30");
        Assert.True(PlayerPosition.Y > 1);
        Run("60");
        Assert.Equal(0, PlayerPosition.Y);
        Assert.True(Find("Player").Get<RigidBodyIsOnFloor>().onFloor);
    }

    [Fact]
    public void HealthRegeneratesFiveSecondsAfterDamage()
    {
        Skeleton.Transform.Position = new Vector3(0, 0, -70);
        // NumPad3 takes 25 health. 295 frames, just under 5 s, leave it at 75, and one more second
        // brings it to about 84.
        Run("1 NumPad3");
        Assert.Equal(75, Player.health);
        Run("295");
        Assert.Equal(75, Player.health);
        Run("60");
        Assert.Equal(84, Player.health, 1.0);
    }

    [Fact]
    public void DeathReloadsTheScene()
    {
        var firstScene = game.SceneSystem.SceneInstance.RootScene;
        // The walk moves the player off the origin so that the later reset is visible; the three
        // hits take health from 100 to 25 and keep the scene.
        Run("30 W", "1 NumPad3", "1", "1 NumPad3", "1", "1 NumPad3", "1");
        Assert.Same(firstScene, game.SceneSystem.SceneInstance.RootScene);
        Run("1 NumPad3");
        // A new Scene object means the builder ran again, since ContentManager.Load hands back its
        // cached scene until that scene is unloaded.
        Assert.NotSame(firstScene, game.SceneSystem.SceneInstance.RootScene);
        Run("1");
        Assert.Equal((100f, Vector3.Zero), (Player.health, PlayerPosition));
    }

    [Fact]
    public void EscapeTogglesThePauseMenuAndTheMouseAndResumeHidesIt()
    {
        var menu = Find("Menu").Get<UIComponent>();
        Run("1");
        Assert.Equal((false, true, false), (game.IsMouseVisible, game.Input.IsMousePositionLocked, menu.Enabled));
        Run("1 Escape");
        Assert.Equal((true, false, true), (game.IsMouseVisible, game.Input.IsMousePositionLocked, menu.Enabled));
        Run("1", "1 Escape");
        Assert.Equal((false, true, false), (game.IsMouseVisible, game.Input.IsMousePositionLocked, menu.Enabled));
        Run("1", "1 Escape", "0 click:NotQuit");
        Assert.Equal((false, true, false), (game.IsMouseVisible, game.Input.IsMousePositionLocked, menu.Enabled));
    }

    [Fact]
    public void ContactNormalsTellFloorSlopeAndAir()
    {
        var body = Find("Player").Get<RigidbodyComponent>();
        var onFloor = Find("Player").Get<RigidBodyIsOnFloor>();
        var floor = new ContactPoint { Normal = -Vector3.UnitY };
        var slope = new ContactPoint { Normal = new Vector3(0.866f, -0.5f, 0) };
        // Two frames are needed because the floor contact is built by the physics that runs after
        // the scripts in the first frame.
        Run("1", "1");
        Assert.Equal((true, false), (onFloor.onFloor, onFloor.onSlope));

        // Editing the contact made by the last physics step lets RigidBodyIsOnFloor read it in the
        // next frame, before Simulate rebuilds the list. The normal (0.866, -0.5, 0) leans 60
        // degrees off straight down.
        body.Collisions[0].Contacts[0] = slope;
        Run("1");
        Assert.Equal((false, true), (onFloor.onFloor, onFloor.onSlope));

        body.Collisions[0].Contacts.Insert(0, floor);
        body.Collisions[0].Contacts[1] = slope;
        Run("1");
        Assert.Equal((true, false), (onFloor.onFloor, onFloor.onSlope));

        body.Collisions.Add(new Collision { Contacts = { new ContactPoint { Normal = Vector3.UnitX } } });
        Run("1");
        Assert.Equal((true, false), (onFloor.onFloor, onFloor.onSlope));

        Run("1 Space", "1");
        Assert.Equal((false, false), (onFloor.onFloor, onFloor.onSlope));
    }

    [Fact]
    public void SkeletonIdlesWalksAndPunches()
    {
        var animations = Skeleton.Get<AnimationComponent>();
        Skeleton.Transform.Position = new Vector3(0, 0, -70);
        Run("1");
        Assert.Equal((true, false), (animations.IsPlaying("Idle"), animations.IsPlaying("Walk")));
        Skeleton.Transform.Position = new Vector3(0, 0, -10);
        Run("31");
        Assert.Equal((false, true), (animations.IsPlaying("Idle"), animations.IsPlaying("Walk")));
        Run("1 P");
        Assert.True(animations.IsPlaying("Punch"));
    }

    [Fact]
    public void PunchLandsOnceWhenItsClipEnds()
    {
        var animations = Skeleton.Get<AnimationComponent>();
        // The skeleton first walks for 31 frames and is then put 1.5 units from the player, which
        // starts a punch.
        Run("31");
        Skeleton.Transform.Position = new Vector3(0, 0, -1.5f);
        Run("1");
        int frame = 0;
        for (; animations.IsPlaying("Punch"); frame++)
        {
            Assert.True(frame < 60);
            Assert.Equal(100, Player.health);
            Run("1");
        }
        // The whole 0.8 s clip plays, though the skeleton was walking and stops to idle meanwhile.
        Assert.Equal(48, frame);
        // The 25 damage lands on the frame after the clip ends, and by then a new punch has begun.
        Run("1");
        Assert.Equal(75, Player.health);
        Assert.True(animations.IsPlaying("Punch"));
    }

    [Fact]
    public void HudShowsStaminaAndHealth()
    {
        Run("1 NumPad3", "30 LeftShift W");
        var page = Find("HUD").Get<UIComponent>().Page.RootElement;
        var bar = VisualTreeHelper.FindVisualChildOfType<Slider>(page, "StaminaBar");
        Assert.Equal((100f, Player.stamina), (bar.Maximum, bar.Value));
        Assert.True(bar.Value < 100);
        Assert.Equal(0.25f, VisualTreeHelper.FindVisualChildOfType<ImageElement>(page, "HealthImage").Opacity);
    }

    [Fact]
    public void OnlyHedgesWithinThirtyUnitsAreShown()
    {
        Run("1");
        var hedges = Find("Hedges");
        // The hedge at (3, 0, -5) is about 5.8 units from the player and shown; the one at (0, 0,
        // 45) is 45 away and hidden.
        Assert.Equal((true, false), (hedges.GetChild(0).Get<ModelComponent>().Enabled, hedges.GetChild(1).Get<ModelComponent>().Enabled));
    }

    [Fact]
    public void CricketsLoopQuietly()
    {
        Run("1");
        var crickets = Find("Crickets").Get<AudioEmitterComponent>()["Crickets"];
        Assert.Equal((0.1f, true, PlayState.Playing), (crickets.Volume, crickets.IsLooping, crickets.PlayState));
    }

    [Fact]
    public void OnlyThePlayerWins()
    {
        var win = Find("Win").Get<UIComponent>();
        var text = VisualTreeHelper.FindVisualChildOfType<EditText>(win.Page.RootElement, "EEE");
        // The skeleton's rigid body also sets off the trigger, so this checks that Win reacts only
        // to the player.
        Skeleton.Transform.Position = Find("Win").Transform.Position;
        Run("1");
        Assert.Equal((false, ""), (win.Enabled, text.Text));
        Find("Player").Transform.Position = Find("Win").Transform.Position;
        Run("1");
        Assert.Equal((true, "YOU won!"), (win.Enabled, text.Text));
    }

    class Vector3Comparer(float tolerance = 0.01f) : System.Collections.Generic.IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 x, Vector3 y) => Vector3.Distance(x, y) < tolerance;
        /// <summary>
        /// A constant hash keeps GetHashCode consistent with a tolerance-based Equals, under which
        /// vectors that are near but unequal count as equal.
        /// </summary>
        public int GetHashCode(Vector3 v) => 0;
    }
}
