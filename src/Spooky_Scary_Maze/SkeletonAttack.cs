/*
 * Makes the skeleton punch when it is within 2 units of the player, and deals the damage only once
 * that punch animation has ended. isPunching links the frames: it is set when the punch starts and
 * checked once Punch no longer plays.
 */
using Stride.Animations;
using Stride.Core.Mathematics;
using Stride.Engine;
using Stride.Games;

namespace Spooky_Scary_Maze;

public class SkeletonAttack : SyncScript
{
    public Player playerScript;
    NavMeshFollowPlayer navigationScript;
    Animate animationScript;
    AnimationComponent animationComponent;
    public float damage = 25f;
    bool isPunching = false;

    public override void Start()
    {
        navigationScript = Entity.Get<NavMeshFollowPlayer>();
        animationScript = Entity.Get<Animate>();
        animationComponent = Entity.Get<AnimationComponent>();
    }
    public override void Update()
    {
        if (!animationComponent.IsPlaying("Punch"))
        {
            if (isPunching == true)
            {
                // Because damage lands at the end, each finished punch removes damage (25 by
                // default) from the player's health, clamped by its setter.
                playerScript.health = playerScript.health - damage;

            }
            isPunching = false;
        }

        if(Vector3.Distance(Entity.Transform.WorldMatrix.TranslationVector, navigationScript.playerTransform.WorldMatrix.TranslationVector) <= 2 && isPunching == false)
        {
            isPunching = true;
            animationScript.PlayPunchAnimation();
        }
    }
}
