// The start: does the host's part of the engine. Builds the maze scene in code, registers it as the
// content "MainScene" and runs frames from typed input, printing one status line per input line.
using System;
using System.Globalization;
using System.Linq;
using Stride.Animations;
using Stride.Audio;
using Stride.Core.Mathematics;
using Stride.Core.Serialization;
using Stride.Engine;
using Stride.Input;
using Stride.Navigation;
using Stride.Physics;
using Stride.UI;
using Stride.UI.Controls;

namespace Spooky_Scary_Maze.Example;

public static class Program
{
    /// <summary>
    /// One URL names the scene both when its builder is registered and when it is loaded, and the
    /// same reference is handed to the Player script as currentScene.
    /// </summary>
    public static readonly UrlReference<Scene> MainScene = new UrlReference<Scene>("MainScene");
    /// <summary>
    /// Each frame advances 1/60 s, and the status time divides the running frame count by this, so
    /// 90 frames print t=1.50s.
    /// </summary>
    public const int FramesPerSecond = 60;

    public static void Main()
    {
        var game = CreateGame();
        int frames = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Frames add up across lines, so t is the total simulated time and not the time of
            // this line.
            frames += Run(game, line);
            Console.WriteLine(Status(game, (double)frames / FramesPerSecond));
        }
    }

    public static Game CreateGame()
    {
        var game = new Game();
        // Registration must come before Load, which calls the builder on first use and caches the
        // result under the URL.
        game.Content.Register(MainScene.Url, BuildScene);
        game.SceneSystem.SceneInstance.RootScene = game.Content.Load(MainScene);
        return game;
    }

    /// <summary>The maze scene, wired as the editor would.</summary>
    public static Scene BuildScene()
    {
        var hedges = new Entity("Hedges");
        // This hedge is about 5.8 units from the player's start at the origin and the next is 45
        // units away, which the hedge test expects to be shown and hidden.
        hedges.AddChild(At(new Entity("Hedge") { new ModelComponent() }, 3, -5));
        hedges.AddChild(At(new Entity("Hedge") { new ModelComponent() }, 0, 45));
        var camera = new Entity("Camera");
        var body = new RigidbodyComponent();
        var onFloor = new RigidBodyIsOnFloor();
        var footsteps = new AudioEmitterComponent { Sounds = { ["Footstep"] = new AudioEmitterSoundController() } };
        // The Player script gets its body, floor check, footstep emitter and camera as direct
        // references rather than looking them up.
        var player = new Player { plrBody = body, cameraTransform = camera.Transform, isOnFloorScript = onFloor, audioEmitter = footsteps, currentScene = MainScene };
        var playerEntity = new Entity("Player") { body, onFloor, player, footsteps, new MazeStreamer { bushHolder = hedges } };
        playerEntity.AddChild(camera);

        var waypoints = new Entity("Waypoints");
        var animations = new AnimationComponent();
        // Idle and Walk loop. Punch does not, so it ends after 0.8 s, which at 60 frames per
        // second is the 48 frames the punch test counts.
        animations.Animations["Idle"] = new AnimationClip { Duration = TimeSpan.FromSeconds(2), IsLooping = true };
        animations.Animations["Walk"] = new AnimationClip { Duration = TimeSpan.FromSeconds(1), IsLooping = true };
        animations.Animations["Punch"] = new AnimationClip { Duration = TimeSpan.FromSeconds(0.8) };
        // The skeleton starts 10 units from the player along negative Z. Its sphere entity is
        // never added to the scene, and that entity's model starts disabled.
        var skeleton = At(new Entity("Skeleton")
        {
            new NavigationComponent(), new RigidbodyComponent(), animations,
            new NavMeshFollowPlayer { playerTransform = playerEntity.Transform, waypointSphere = new Entity("WaypointSphere") { new ModelComponent { Enabled = false } }, waypointsVisible = true, waypointSphereHolder = waypoints },
            new Animate(), new SkeletonAttack { playerScript = player },
        }, 0, -10);

        // The frame step visits entities in this list order, so the player's scripts update before
        // the skeleton's in each frame. Find resolves by name and takes the first match, so names
        // here must stay unique.
        return new Scene
        {
            Entities =
            {
                playerEntity, skeleton, waypoints, hedges,
                new Entity("HUD") { new UIComponent { Page = Views.Hud() }, new HUDUpdater { playerScript = player } },
                new Entity("Menu") { new UIComponent { Enabled = false, Page = Views.PauseMenu() }, new Menu() },
                At(new Entity("Win") { new StaticColliderComponent(), new UIComponent { Enabled = false, Page = Views.WinScreen() }, new Win() }, 0, -25),
                new Entity("Crickets") { new AudioEmitterComponent { Sounds = { ["Crickets"] = new AudioEmitterSoundController() } }, new PlayCricket() },
            },
        };
    }

    static Entity At(Entity entity, float x, float z)
    {
        entity.Transform.Position = new Vector3(x, 0, z);
        return entity;
    }

    /// <summary>Runs one input line, <c>FRAMES [KEY...] [mouse:DX,DY] [click:BUTTON]</c>, and returns its frame count.</summary>
    public static int Run(Game game, string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every later word without a colon must be an exact Keys name, or Enum.Parse throws; for
        // example, "60 LeftShift W" holds LeftShift and W.
        var keys = words.Skip(1).Where(word => !word.Contains(':')).Select(Enum.Parse<Keys>).ToList();
        var mouse = Vector2.Zero;
        foreach (var word in words.Skip(1).Where(word => word.StartsWith("mouse:")))
        {
            // Invariant culture keeps '.' as the decimal point, so "mouse:0.5,-5" gives (0.5, -5).
            // A later mouse word replaces an earlier one, and a word with a single value throws on
            // delta[1].
            var delta = word["mouse:".Length..].Split(',').Select(value => float.Parse(value, CultureInfo.InvariantCulture)).ToArray();
            mouse = new Vector2(delta[0], delta[1]);
        }
        // Clicks are raised before any frame runs, so "0 click:NotQuit" clicks without advancing
        // the game.
        foreach (var word in words.Skip(1).Where(word => word.StartsWith("click:")))
        {
            // The pointer reaches only the pages that are shown.
            foreach (var ui in game.SceneSystem.SceneInstance.RootScene.Entities.Select(entity => entity.Get<UIComponent>()).Where(ui => ui is { Enabled: true }))
            {
                // A page without a button of that name gives null, and the click is dropped.
                VisualTreeHelper.FindVisualChildOfType<Button>(ui.Page.RootElement, word["click:".Length..])?.RaiseClick();
            }
        }
        int frames = int.Parse(words[0]);
        for (int frame = 0; frame < frames; frame++)
        {
            // Keys stay held for every frame of the line, so they count as newly pressed only on
            // its first frame, and only if the previous line did not hold them. The mouse delta
            // applies to the first frame alone, making a mouse word one turn rather than one turn
            // per frame.
            game.Input.Hold(keys, frame == 0 ? mouse : Vector2.Zero);
            game.Step(TimeSpan.FromSeconds(1.0 / FramesPerSecond));
        }
        return frames;
    }

    /// <summary>
    /// Searches the current root scene on each call, so after a reload it finds the new entities; a
    /// missing name throws from First.
    /// </summary>
    public static Entity Find(Game game, string name) => game.SceneSystem.SceneInstance.RootScene.Entities.First(entity => entity.Name == name);

    public static string Status(Game game, double seconds)
    {
        var player = Find(game, "Player");
        var playerScript = player.Get<Player>();
        var skeleton = Find(game, "Skeleton");
        var animations = skeleton.Get<AnimationComponent>();
        var hud = Find(game, "HUD").Get<UIComponent>().Page.RootElement;
        // anim joins the names of the playing clips with "+" in the dictionary's key order, and
        // hedges counts the hedges whose model is enabled.
        return string.Create(CultureInfo.InvariantCulture,
            $"t={seconds:0.00}s player={Format(player.Transform.Position)} stamina={playerScript.stamina:0.0} health={playerScript.health:0.0} onFloor={player.Get<RigidBodyIsOnFloor>().onFloor} " +
            $"skeleton={Format(skeleton.Transform.Position)} anim={string.Join("+", animations.Animations.Keys.Where(animations.IsPlaying))} waypoints={skeleton.Get<NavMeshFollowPlayer>().waypoints.Count} " +
            $"bar={VisualTreeHelper.FindVisualChildOfType<Slider>(hud, "StaminaBar").Value:0.0} healthOpacity={VisualTreeHelper.FindVisualChildOfType<ImageElement>(hud, "HealthImage").Opacity:0.00} " +
            $"hedges={Find(game, "Hedges").GetChildren().Count(hedge => hedge.Get<ModelComponent>().Enabled)} menu={Find(game, "Menu").Get<UIComponent>().Enabled} mouseVisible={game.IsMouseVisible} " +
            $"win=\"{VisualTreeHelper.FindVisualChildOfType<EditText>(Find(game, "Win").Get<UIComponent>().Page.RootElement, "EEE").Text}\"");
    }

    static string Format(Vector3 position) => FormattableString.Invariant($"({position.X:0.00},{position.Y:0.00},{position.Z:0.00})");
}
