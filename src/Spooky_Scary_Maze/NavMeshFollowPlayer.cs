/*
 * Steers this rigid body toward the player along a navigation-mesh path. Update rebuilds the
 * waypoints every targetUpdateFrame frames and advances waypointIndex once the body is within
 * minDistanceToWaypoint of the current point. It then sets a horizontal velocity and a yaw toward
 * that point. Animate reads whether waypoints is empty to choose between Walk and Idle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stride.Core;
using Stride.Core.Mathematics;
using Stride.Engine;
using Stride.Games;
using Stride.Navigation;
using Stride.Physics;

namespace Spooky_Scary_Maze;

public class NavMeshFollowPlayer : SyncScript
{
    public float walkSpeed = 5f;
    public TransformComponent playerTransform;
    public float minDistanceToPlayer = 1f;
    public float maxDistanceToPlayer = 60f;
    public float minDistanceToWaypoint = 1f;
    public Entity waypointSphere;
    public bool waypointsVisible = false;
    public Entity waypointSphereHolder;

    [DataMemberIgnore]
    public List<Vector3> waypoints = new List<Vector3>();

    NavigationComponent navComponent;
    ulong currentFrame = 0;
    /// <summary>
    /// Must be at least 1, because it is the divisor of the modulo in Update. The default of 1
    /// rebuilds the path every frame, and 3 would rebuild it on frames 0, 3, 6.
    /// </summary>
    ulong targetUpdateFrame = 1;
    ushort waypointIndex = 0;
    RigidbodyComponent body;
    Quaternion targetRotation;
    public override void Start()
    {
        navComponent = Entity.Get<NavigationComponent>();
        body = Entity.Get<RigidbodyComponent>();
        // A zero angular factor keeps collisions from spinning the body, since Update sets the yaw
        // directly.
        body.AngularFactor = Vector3.Zero;
    } 

    public override void Update()
    {
        // The path is found again every targetUpdateFrame frames.
        if (currentFrame % targetUpdateFrame == 0)
        {
            UpdatePath();
        }
        currentFrame++;

        Vector3 position = Entity.Transform.Position;
        if (waypointIndex < waypoints.Count && Vector3.Distance(position, waypoints[waypointIndex]) < minDistanceToWaypoint)
        {
            waypointIndex++;
        }

        // Too far from or too close to the player, or past the last waypoint: hold still, keeping
        // only the vertical velocity so gravity still acts.
        float distanceToPlayer = Vector3.Distance(position, playerTransform.Position);
        if (distanceToPlayer > maxDistanceToPlayer || distanceToPlayer < minDistanceToPlayer || waypointIndex >= waypoints.Count)
        {
            // Clearing the list here also switches Animate to Idle until the next rebuild.
            waypoints.Clear();
            body.LinearVelocity = new Vector3(0, body.LinearVelocity.Y, 0);
            return;
        }

        Vector3 direction = waypoints[waypointIndex] - position;
        direction.Y = 0;
        // A waypoint offset of (3, 2, 4) flattens to (3, 0, 4) and normalizes to (0.6, 0, 0.8),
        // giving a velocity of (3, Y, 4) at walkSpeed 5.
        direction.Normalize();
        body.LinearVelocity = new Vector3(direction.X * walkSpeed, body.LinearVelocity.Y, direction.Z * walkSpeed);

        // Forward is negative Z, so this yaw turns it toward the waypoint.
        targetRotation = Quaternion.RotationY(MathF.Atan2(-direction.X, -direction.Z));
        Entity.Transform.Rotation = targetRotation;
    }
    void UpdatePath()
    {
        waypoints.Clear();
        // The loop runs once per child but always removes child 0, which empties the holder.
        for (int i = waypointSphereHolder.GetChildren().Count() - 1; i >= 0; i--)
        {
            waypointSphereHolder.RemoveChild(waypointSphereHolder.GetChild(0));
        }
        waypointIndex = 0;
        // TryFindPath fills waypoints toward the player's position, and spheres are cloned only
        // when it succeeds and waypointsVisible is on.
        if (navComponent.TryFindPath(playerTransform.Position, waypoints) && waypointsVisible)
        {
            foreach (Vector3 waypoint in waypoints)
            {
                var waypointSphereClone = waypointSphere.Clone();
                waypointSphereHolder.AddChild(waypointSphereClone);
                waypointSphereClone.Get<ModelComponent>().Enabled = true;
                waypointSphereClone.Transform.Position = waypoint;
            }
        }
    }

}
