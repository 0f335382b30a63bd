// Stand-in for Stride's audio, which NuGet does not serve here: no sound device, playing is a state.
using System.Collections.Generic;
using Stride.Audio;
using Stride.Media;

namespace Stride.Media
{
    public enum PlayState
    {
        Playing, Paused, Stopped
    }
}

namespace Stride.Audio
{
    public class AudioEmitterSoundController
    {
        public float Volume { get; set; } = 1;
        public float Pitch { get; set; } = 1;
        public bool IsLooping { get; set; }
        public PlayState PlayState { get; private set; } = PlayState.Stopped;

        public void Play() => PlayState = PlayState.Playing;
    }
}

namespace Stride.Engine
{
    public class AudioEmitterComponent : EntityComponent
    {
        /// <summary>The sounds the scene attached, by name.</summary>
        public Dictionary<string, AudioEmitterSoundController> Sounds { get; } = new Dictionary<string, AudioEmitterSoundController>();

        public AudioEmitterSoundController this[string soundName] => Sounds[soundName];
    }
}
