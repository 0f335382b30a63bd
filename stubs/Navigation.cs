// Stand-in for Stride's navigation meshes, which NuGet does not serve here: every path is straight.
using System.Collections.Generic;
using Stride.Core.Mathematics;
using Stride.Engine;

namespace Stride.Navigation;

public class NavigationComponent : EntityComponent
{
    public bool TryFindPath(Vector3 end, ICollection<Vector3> path)
    {
        path.Add(Entity.Transform.Position);
        path.Add(end);
        return true;
    }
}
