/*
 * On start, plays the emitter's Crickets sound as an endless loop at a tenth of full volume.
 */
using Stride.Core.Mathematics;
using Stride.Engine;
using Stride.Games;

namespace Spooky_Scary_Maze;

public class PlayCricket : StartupScript
{
    public override void Start()
    {
        var audioEmitterComponent = Entity.Get<AudioEmitterComponent>()["Crickets"];
        audioEmitterComponent.Volume = 0.1f;
        audioEmitterComponent.IsLooping = true;
        audioEmitterComponent.Play();
    }
}
