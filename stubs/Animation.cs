// Stand-in for Stride's animation system, which NuGet does not serve here: clips are timers, no bones.
using System;
using System.Collections.Generic;
using System.Linq;
using Stride.Animations;

namespace Stride.Animations
{
    public class AnimationClip
    {
        public TimeSpan Duration { get; set; }
        public bool IsLooping { get; set; }
    }

    public class PlayingAnimation
    {
        internal PlayingAnimation(string name, AnimationClip clip)
        {
            Name = name;
            Clip = clip;
        }

        public string Name { get; }
        internal AnimationClip Clip { get; }
        internal TimeSpan CurrentTime;
        /// <summary>
        /// FadeLeft only counts down to removal; no weight is blended, unlike Stride, whose
        /// crossfade ramps each clip's weight.
        /// </summary>
        internal TimeSpan? FadeLeft;
    }
}

namespace Stride.Engine
{
    public class AnimationComponent : EntityComponent
    {
        readonly List<PlayingAnimation> playing = new List<PlayingAnimation>();

        public Dictionary<string, AnimationClip> Animations { get; } = new Dictionary<string, AnimationClip>();

        public PlayingAnimation Play(string name)
        {
            playing.Clear();
            return Begin(name);
        }

        public PlayingAnimation Crossfade(string name, TimeSpan fadeTimeSpan)
        {
            foreach (var other in playing.Where(other => !(other.FadeLeft < fadeTimeSpan)))
            {
                other.FadeLeft = fadeTimeSpan;
            }
            return Begin(name);
        }

        public bool IsPlaying(string name) => playing.Any(animation => animation.Name == name);

        PlayingAnimation Begin(string name)
        {
            playing.RemoveAll(animation => animation.Name == name);
            var animation = new PlayingAnimation(name, Animations[name]);
            playing.Add(animation);
            return animation;
        }

        internal void Advance(TimeSpan elapsed)
        {
            foreach (var animation in playing)
            {
                animation.CurrentTime += elapsed;
                animation.FadeLeft -= elapsed;
            }
            playing.RemoveAll(animation => animation.FadeLeft <= TimeSpan.Zero || (!animation.Clip.IsLooping && animation.CurrentTime >= animation.Clip.Duration));
        }
    }
}
