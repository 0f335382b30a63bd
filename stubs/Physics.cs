// Stand-in for Stride's physics (Bullet), which NuGet does not serve here: gravity down to a floor
// at y = 0 and triggers that fire when a rigid body comes within 1 unit.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stride.Core.Mathematics;
using Stride.Engine;

namespace Stride.Physics;

public abstract class PhysicsComponent : EntityComponent
{
}

public class RigidbodyComponent : PhysicsComponent
{
    public Vector3 LinearVelocity { get; set; }
    public Vector3 AngularFactor { get; set; } = Vector3.One;
    public List<Collision> Collisions { get; } = new List<Collision>();

    /// <summary>
    /// Bodies never collide with each other here, and Collisions is rebuilt each step with only the
    /// floor contact and no ColliderB, unlike Stride's physics, which also collides bodies with one
    /// another.
    /// </summary>
    internal void Simulate(float seconds)
    {
        var velocity = LinearVelocity;
        ref var position = ref Entity.Transform.Position;
        if (position.Y > 0)
        {
            velocity.Y -= 9.81f * seconds;
        }
        position += velocity * seconds;
        Collisions.Clear();
        if (position.Y <= 0)
        {
            position.Y = 0;
            velocity.Y = Math.Max(velocity.Y, 0);
            Collisions.Add(new Collision { ColliderA = this, Contacts = { new ContactPoint { Normal = -Vector3.UnitY } } });
        }
        LinearVelocity = velocity;
    }
}

public class StaticColliderComponent : PhysicsComponent
{
    readonly HashSet<RigidbodyComponent> inside = new HashSet<RigidbodyComponent>();
    TaskCompletionSource<Collision> pending = new TaskCompletionSource<Collision>();

    public Task<Collision> NewCollision() => pending.Task;

    internal void Detect(IEnumerable<RigidbodyComponent> bodies)
    {
        foreach (var body in bodies)
        {
            if (Vector3.Distance(body.Entity.Transform.WorldMatrix.TranslationVector, Entity.Transform.WorldMatrix.TranslationVector) > 1)
            {
                inside.Remove(body);
            }
            else if (inside.Add(body))
            {
                var entered = pending;
                pending = new TaskCompletionSource<Collision>();
                entered.SetResult(new Collision { ColliderA = this, ColliderB = body });
            }
        }
    }
}

public class Collision
{
    public PhysicsComponent ColliderA { get; init; }
    public PhysicsComponent ColliderB { get; init; }
    public List<ContactPoint> Contacts { get; } = new List<ContactPoint>();
}

public struct ContactPoint
{
    public Vector3 Normal;
}
