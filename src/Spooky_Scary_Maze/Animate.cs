using System;
using Stride.Core.Mathematics;
using Stride.Engine;
using Stride.Games;
using Stride.Animations;

namespace Spooky_Scary_Maze;

/// <summary>
/// Switches a skeleton between idle and walk clips depending on whether its navigation script
/// currently holds a path, and plays punches on request.
/// </summary>
public class Animate : SyncScript
{
    // To clear state we need access to the controller
    AnimationComponent animationComponent;
    PlayingAnimation currentAnimation;
    NavMeshFollowPlayer navigationScript;
    public override void Start()
    {
        navigationScript = Entity.Get<NavMeshFollowPlayer>();
        animationComponent = Entity.Get<AnimationComponent>();
        currentAnimation = animationComponent.Play("Idle");
    }

    public override void Update()
    {
        // Each branch checks IsPlaying first, so a crossfade starts only once per state change
        // instead of restarting every frame, and none starts while a punch plays to its end.
        if(navigationScript.waypoints.Count == 0 && !animationComponent.IsPlaying("Idle") && !animationComponent.IsPlaying("Punch"))
        {
            currentAnimation = animationComponent.Crossfade("Idle", TimeSpan.FromSeconds(0.5));
        }
        else if (navigationScript.waypoints.Count != 0 && !animationComponent.IsPlaying("Walk") && !animationComponent.IsPlaying("Punch"))
        {
            currentAnimation = animationComponent.Crossfade("Walk", TimeSpan.FromSeconds(0.5));
        }

        if (Input.IsKeyPressed(Stride.Input.Keys.P))
        {
            currentAnimation = animationComponent.Crossfade("Punch", TimeSpan.FromSeconds(0.5));
        }
    }

    /// <summary>
    /// Called by SkeletonAttack, which watches IsPlaying("Punch") to know when the hit lands.
    /// </summary>
    public void PlayPunchAnimation()
    {
        currentAnimation = animationComponent.Crossfade("Punch", TimeSpan.FromSeconds(0.5));
    }
}
