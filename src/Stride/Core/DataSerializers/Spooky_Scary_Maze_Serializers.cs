/*
 * Lets Stride write and read back the game's script components, with one sealed serializer per
 * script type. Each has a single Serialize method that works in both directions: it writes on save
 * and fills the object on load, as ArchiveMode says. Because both directions walk the same
 * statements, the order of those statements is the stream format. Animate, RigidBodyIsOnFloor,
 * Menu, PlayCricket and Win add nothing to the stream.
 */
using Stride.Core.Serialization;

namespace Stride.Core.DataSerializers
{
    // The serializers that Spooky_Scary_MazeSerializerFactory registers. Each saves its script's data
    // members in declaration order: public fields and get/set properties not marked
    // [DataMemberIgnore]. Numbers and flags are serialized in place, references through
    // SerializeExtended.
    public sealed class Spooky_Scary_Maze_AnimateSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.Animate>
    {
        /// <summary>
        /// With an empty body, a loaded Animate has only what its construction sets.
        /// </summary>
        public override void Serialize(ref global::Spooky_Scary_Maze.Animate obj, ArchiveMode mode, SerializationStream stream)
        {
        }
    }

    public sealed class Spooky_Scary_Maze_HUDUpdaterSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.HUDUpdater>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.HUDUpdater obj, ArchiveMode mode, SerializationStream stream)
        {
            stream.SerializeExtended(ref obj.playerScript, mode);
        }
    }

    public sealed class Spooky_Scary_Maze_PlayerSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.Player>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.Player obj, ArchiveMode mode, SerializationStream stream)
        {
            // health and stamina go through locals because ref cannot take a property, so these
            // two are properties. On save the value is written back unchanged, which still runs
            // their setters.
            float health = obj.health;
            stream.Serialize(ref health);
            obj.health = health;
            float stamina = obj.stamina;
            stream.Serialize(ref stamina);
            obj.stamina = stamina;
            // The remaining numbers are fields, so they pass by ref directly: read in place on
            // save, overwritten on load.
            stream.Serialize(ref obj.walkSpeed);
            stream.Serialize(ref obj.runSpeed);
            stream.Serialize(ref obj.jumpForce);
            stream.Serialize(ref obj.mouseSensitivity);
            stream.Serialize(ref obj.maxCameraXRotation);
            stream.Serialize(ref obj.minCameraXRotation);
            // In the example scene these four point at the Player entity's own body, floor check
            // and footstep emitter, and at its camera child's transform.
            stream.SerializeExtended(ref obj.plrBody, mode);
            stream.SerializeExtended(ref obj.cameraTransform, mode);
            stream.SerializeExtended(ref obj.isOnFloorScript, mode);
            stream.SerializeExtended(ref obj.audioEmitter, mode);
            // These three plain values follow the references. Moving any statement shifts every
            // later member, so data written before the move would load into the wrong fields.
            stream.Serialize(ref obj.timeBetweenFootsteps);
            stream.Serialize(ref obj.maxStamina);
            stream.Serialize(ref obj.maxHealth);
            stream.SerializeExtended(ref obj.currentScene, mode);
        }
    }

    public sealed class Spooky_Scary_Maze_RigidBodyIsOnFloorSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.RigidBodyIsOnFloor>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.RigidBodyIsOnFloor obj, ArchiveMode mode, SerializationStream stream)
        {
        }
    }

    public sealed class Spooky_Scary_Maze_MazeStreamerSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.MazeStreamer>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.MazeStreamer obj, ArchiveMode mode, SerializationStream stream)
        {
            // Only the hedge container reference is kept; which hedges are shown is not part of
            // this data.
            stream.SerializeExtended(ref obj.bushHolder, mode);
        }
    }

    public sealed class Spooky_Scary_Maze_MenuSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.Menu>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.Menu obj, ArchiveMode mode, SerializationStream stream)
        {
        }
    }

    public sealed class Spooky_Scary_Maze_NavMeshFollowPlayerSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.NavMeshFollowPlayer>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.NavMeshFollowPlayer obj, ArchiveMode mode, SerializationStream stream)
        {
            // The waypoints list that the tests read is not written here, so a loaded follower has
            // only what its construction gives it.
            stream.Serialize(ref obj.walkSpeed);
            stream.SerializeExtended(ref obj.playerTransform, mode);
            stream.Serialize(ref obj.minDistanceToPlayer);
            stream.Serialize(ref obj.maxDistanceToPlayer);
            stream.Serialize(ref obj.minDistanceToWaypoint);
            stream.SerializeExtended(ref obj.waypointSphere, mode);
            stream.Serialize(ref obj.waypointsVisible);
            stream.SerializeExtended(ref obj.waypointSphereHolder, mode);
        }
    }

    public sealed class Spooky_Scary_Maze_PlayCricketSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.PlayCricket>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.PlayCricket obj, ArchiveMode mode, SerializationStream stream)
        {
        }
    }

    public sealed class Spooky_Scary_Maze_SkeletonAttackSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.SkeletonAttack>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.SkeletonAttack obj, ArchiveMode mode, SerializationStream stream)
        {
            stream.SerializeExtended(ref obj.playerScript, mode);
            stream.Serialize(ref obj.damage);
        }
    }

    public sealed class Spooky_Scary_Maze_WinSerializer : ClassDataSerializer<global::Spooky_Scary_Maze.Win>
    {
        public override void Serialize(ref global::Spooky_Scary_Maze.Win obj, ArchiveMode mode, SerializationStream stream)
        {
        }
    }
}
