/*
 * Sorts this rigid body's current contacts each frame into the public flags onFloor and onSlope,
 * which Player reads for jumping, vertical speed and footsteps.
 */
using Stride.Core;
using Stride.Core.Mathematics;
using Stride.Engine;
using Stride.Games;
using Stride.Physics;

namespace Spooky_Scary_Maze;

public class RigidBodyIsOnFloor : SyncScript
{
    [DataMemberIgnore]
    public bool onFloor;
    [DataMemberIgnore]
    public bool onSlope;
    public override void Update()
    {
        RigidbodyComponent rigidbody = Entity.Get<RigidbodyComponent>();
        // With no collisions at all, both flags reset.
        if (rigidbody.Collisions.Count == 0)
        {
            onFloor = false;
            onSlope = false;
            return;
        }

        foreach (Collision collision in rigidbody.Collisions)
        {
            foreach (ContactPoint contact in collision.Contacts)
            {
                // Dot above 0.7 counts as floor, between 0.4 and 0.7 as slope; the last contact
                // checked decides unless a floor contact ends the check.
                onFloor = (Vector3.Dot(-contact.Normal, Vector3.UnitY) > 0.7);
                // A dot of exactly 0.7 counts as neither. If collisions exist but none has
                // contacts, both flags keep last frame's values.
                onSlope = Vector3.Dot(-contact.Normal, Vector3.UnitY) < 0.7 && Vector3.Dot(-contact.Normal, Vector3.UnitY) > 0.4;
                
                if (onFloor == true)
                    return;
            }
        }
    }
}
