// Stand-in for Stride's engine core (game loop, scenes, entities, scripts), which NuGet does not serve here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stride.Core.Mathematics;
using Stride.Core.Serialization.Contents;
using Stride.Games;
using Stride.Input;
using Stride.Physics;
using Stride.UI;

namespace Stride.Games
{
    public class GameTime
    {
        public TimeSpan Elapsed { get; internal set; }
    }
}

namespace Stride.Engine
{
    public class Game
    {
        public bool IsRunning { get; private set; }
        public bool IsMouseVisible { get; set; } = true;
        public GameTime UpdateTime { get; } = new GameTime();
        public InputManager Input { get; } = new InputManager();
        public ContentManager Content { get; } = new ContentManager();
        public SceneSystem SceneSystem { get; } = new SceneSystem();

        /// <summary>Runs one frame: input edges, scripts, physics, then animations.</summary>
        public void Step(TimeSpan elapsed)
        {
            IsRunning = true;
            UpdateTime.Elapsed = elapsed;
            Input.Update();
            var components = SceneSystem.SceneInstance.RootScene.Entities.SelectMany(entity => entity.Tree()).SelectMany(entity => entity).ToList();
            foreach (var script in components.OfType<ScriptComponent>().Where(script => script.Game == null))
            {
                script.Begin(this);
            }
            foreach (var script in components.OfType<SyncScript>())
            {
                script.Update();
            }
            var bodies = components.OfType<RigidbodyComponent>().ToList();
            foreach (var body in bodies)
            {
                body.Simulate((float)elapsed.TotalSeconds);
            }
            foreach (var trigger in components.OfType<StaticColliderComponent>())
            {
                trigger.Detect(bodies);
            }
            foreach (var animation in components.OfType<AnimationComponent>())
            {
                animation.Advance(elapsed);
            }
        }
    }

    public class SceneSystem
    {
        public SceneInstance SceneInstance { get; } = new SceneInstance();
    }

    public class SceneInstance
    {
        public Scene RootScene { get; set; }
    }

    public class Scene
    {
        public List<Entity> Entities { get; } = new List<Entity>();
    }

    public class Entity : IEnumerable<EntityComponent>
    {
        readonly List<EntityComponent> components = new List<EntityComponent>();
        readonly List<Entity> children = new List<Entity>();
        internal Entity Parent;

        public Entity(string name = null)
        {
            Name = name;
            Add(new TransformComponent());
        }

        public string Name { get; set; }
        public TransformComponent Transform { get; private set; }

        public void Add(EntityComponent component)
        {
            component.Entity = this;
            if (component is TransformComponent transform)
            {
                components.Remove(Transform);
                Transform = transform;
            }
            components.Add(component);
        }

        public T Get<T>() where T : EntityComponent => components.OfType<T>().FirstOrDefault();
        public IEnumerable<Entity> GetChildren() => children;
        public Entity GetChild(int index) => children[index];

        public void AddChild(Entity child)
        {
            child.Parent = this;
            children.Add(child);
        }

        public void RemoveChild(Entity child)
        {
            child.Parent = null;
            children.Remove(child);
        }

        /// <summary>
        /// Components are copied shallowly, so references a script holds still point into the
        /// original entities, whereas Stride's clone remaps references inside the cloned hierarchy.
        /// </summary>
        public Entity Clone()
        {
            var copy = new Entity(Name);
            foreach (var component in components)
            {
                copy.Add(component.Copy());
            }
            foreach (var child in children)
            {
                copy.AddChild(child.Clone());
            }
            return copy;
        }

        internal IEnumerable<Entity> Tree() => children.SelectMany(child => child.Tree()).Prepend(this);
        public IEnumerator<EntityComponent> GetEnumerator() => components.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class EntityComponent
    {
        public Entity Entity { get; internal set; }
        internal EntityComponent Copy() => (EntityComponent)MemberwiseClone();
    }

    public class TransformComponent : EntityComponent
    {
        public Vector3 Position;
        public Quaternion Rotation = Quaternion.Identity;

        /// <summary>
        /// Computed on every read from rotation, position and parents, with no scale; in Stride,
        /// WorldMatrix is a field that the transform processor refreshes each frame.
        /// </summary>
        public Matrix WorldMatrix => Matrix.RotationQuaternion(Rotation) * Matrix.Translation(Position) * (Entity.Parent?.Transform.WorldMatrix ?? Matrix.Identity);
    }

    public class ModelComponent : EntityComponent
    {
        public bool Enabled { get; set; } = true;
    }

    public class UIComponent : EntityComponent
    {
        public bool Enabled { get; set; } = true;
        public UIPage Page { get; set; }
    }

    public abstract class ScriptComponent : EntityComponent
    {
        public Game Game { get; private set; }
        public InputManager Input { get; private set; }
        public ContentManager Content { get; private set; }
        public SceneSystem SceneSystem { get; private set; }

        internal void Begin(Game game)
        {
            Game = game;
            Input = game.Input;
            Content = game.Content;
            SceneSystem = game.SceneSystem;
            if (this is AsyncScript asyncScript)
            {
                // Execute runs inline until its first await and resumes only when the awaited task
                // completes, not on Stride's per-frame micro-thread scheduler.
                _ = asyncScript.Execute();
            }
            else
            {
                ((StartupScript)this).Start();
            }
        }
    }

    public abstract class StartupScript : ScriptComponent
    {
        public virtual void Start()
        {
        }
    }

    public abstract class SyncScript : StartupScript
    {
        public abstract void Update();
    }

    public abstract class AsyncScript : ScriptComponent
    {
        public abstract Task Execute();
    }
}
