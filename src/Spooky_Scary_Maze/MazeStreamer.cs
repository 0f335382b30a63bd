/*
 * Each frame, enables the model of every child of bushHolder that lies within 30 units of this
 * entity and disables the model of every child farther away.
 */
using Stride.Engine;
using Stride.Core.Mathematics;

namespace Spooky_Scary_Maze;

public class MazeStreamer : SyncScript
{
    public Entity bushHolder;
    public override void Update()
    {
        foreach(Entity child in bushHolder.GetChildren()) 
        {
            var childTransform = child.Get<TransformComponent>();

            child.Get<ModelComponent>().Enabled = Vector3.Distance(childTransform.Position, Entity.Get<TransformComponent>().Position) < 30f;
        }
    }
}
