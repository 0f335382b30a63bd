/*
 * Registers serializers for this game's script types with the engine's serialization system when
 * the module loads. Warnings 219, 612 and 618 (unused assigned variable and use of obsolete
 * members) are silenced for the file. A module initializer builds an AssemblySerializers set for
 * this assembly and adds the modules of the referenced Stride and BulletSharp assemblies. It fills
 * the "Default" profile with one entry per type, each pairing a type, its serializer and an
 * ObjectId key, and creates the other profiles empty. It then hands the set to
 * DataSerializerFactory and registers the assembly with AssemblyRegistry under the "engine"
 * category.
 */
#pragma warning disable 219, 612, 618
#nullable enable
using System.Reflection;

using Stride.Core;
using Stride.Core.Serialization;
using Stride.Core.Serialization.Contents;
using Stride.Core.Mathematics;
namespace Stride.Core.DataSerializers
{
    // Each attribute pairs a serializer type with the type it handles in the "Default" profile,
    // matching the 11 entries added to that profile in Initialize. The UrlReference<Scene> pair is
    // the only one whose target is an engine type rather than a game type, and the only one with
    // both boolean arguments false.
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_AnimateSerializer), typeof(global::Spooky_Scary_Maze.Animate), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_HUDUpdaterSerializer), typeof(global::Spooky_Scary_Maze.HUDUpdater), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_PlayerSerializer), typeof(global::Spooky_Scary_Maze.Player), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_RigidBodyIsOnFloorSerializer), typeof(global::Spooky_Scary_Maze.RigidBodyIsOnFloor), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Stride.Core.Serialization.Serializers.UrlReferenceDataSerializer<Stride.Engine.Scene>), typeof(Stride.Core.Serialization.UrlReference<Stride.Engine.Scene>), DataSerializerGenericMode.None, false, false, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_MazeStreamerSerializer), typeof(global::Spooky_Scary_Maze.MazeStreamer), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_MenuSerializer), typeof(global::Spooky_Scary_Maze.Menu), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_NavMeshFollowPlayerSerializer), typeof(global::Spooky_Scary_Maze.NavMeshFollowPlayer), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_PlayCricketSerializer), typeof(global::Spooky_Scary_Maze.PlayCricket), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_SkeletonAttackSerializer), typeof(global::Spooky_Scary_Maze.SkeletonAttack), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    [DataSerializerGlobal(typeof(Spooky_Scary_Maze_WinSerializer), typeof(global::Spooky_Scary_Maze.Win), DataSerializerGenericMode.None, true, true, Profile = "Default")]
    public static class Spooky_Scary_MazeSerializerFactory
    {
        // The runtime calls a ModuleInitializer method once, when the module is loaded and before
        // any other code in it runs. Registration is therefore done before the game's own code can
        // touch serialization, with no explicit call needed.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize()
        {
            // The set is keyed on the assembly that contains this factory, and the same assembly
            // is passed to AssemblyRegistry.Register at the end of the method.
            AssemblySerializers serializers = new AssemblySerializers(typeof(Spooky_Scary_MazeSerializerFactory).GetTypeInfo().Assembly);
            // Import assemblies
            serializers.Modules.Add(typeof(Stride_EngineSerializerFactory).GetTypeInfo().Module);
            // Each Modules entry is found through a factory type from a referenced assembly; using
            // typeof on that type makes the runtime load the assembly, so its module is available
            // to add.
            serializers.Modules.Add(typeof(Stride_UISerializerFactory).GetTypeInfo().Module);
            serializers.Modules.Add(typeof(Stride_CoreSerializerFactory).GetTypeInfo().Module);
            serializers.Modules.Add(typeof(Stride_Core_MathematicsSerializerFactory).GetTypeInfo().Module);
            serializers.Modules.Add(typeof(Stride_NavigationSerializerFactory).GetTypeInfo().Module);
            serializers.Modules.Add(typeof(Stride_PhysicsSerializerFactory).GetTypeInfo().Module);
            serializers.Modules.Add(typeof(Stride_Core_SerializationSerializerFactory).GetTypeInfo().Module);
            serializers.Modules.Add(typeof(Stride_InputSerializerFactory).GetTypeInfo().Module);
            serializers.Modules.Add(typeof(Stride_VideoSerializerFactory).GetTypeInfo().Module);
            // BulletSharp is the only non-Stride library whose module is added to the set.
            serializers.Modules.Add(typeof(BulletSharp_NetStandardSerializerFactory).GetTypeInfo().Module);
            serializers.Modules.Add(typeof(Stride_ParticlesSerializerFactory).GetTypeInfo().Module);

            // Declare serializers
            serializers.Profiles["Default"] = new AssemblySerializersPerProfile { new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(3249368258, 4032528182, 2077930218, 53968039), typeof(global::Spooky_Scary_Maze.Animate), typeof(Spooky_Scary_Maze_AnimateSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(3201245766, 4002486703, 664917827, 3602407294), typeof(global::Spooky_Scary_Maze.HUDUpdater), typeof(Spooky_Scary_Maze_HUDUpdaterSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(58951799, 2883499873, 3345354976, 1480218685), typeof(global::Spooky_Scary_Maze.Player), typeof(Spooky_Scary_Maze_PlayerSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(1604990099, 2653697266, 3537015301, 2598151065), typeof(global::Spooky_Scary_Maze.RigidBodyIsOnFloor), typeof(Spooky_Scary_Maze_RigidBodyIsOnFloorSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(2129862462, 3663684573, 339541780, 1839247316), typeof(Stride.Core.Serialization.UrlReference<Stride.Engine.Scene>), typeof(Stride.Core.Serialization.Serializers.UrlReferenceDataSerializer<Stride.Engine.Scene>)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(3031763185, 3594531634, 529534907, 55823533), typeof(global::Spooky_Scary_Maze.MazeStreamer), typeof(Spooky_Scary_Maze_MazeStreamerSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(3559622547, 4055185091, 1815809365, 311002862), typeof(global::Spooky_Scary_Maze.Menu), typeof(Spooky_Scary_Maze_MenuSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(2627648306, 1054718164, 347420023, 1519129410), typeof(global::Spooky_Scary_Maze.NavMeshFollowPlayer), typeof(Spooky_Scary_Maze_NavMeshFollowPlayerSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(1417788232, 312580153, 2481192616, 859637100), typeof(global::Spooky_Scary_Maze.PlayCricket), typeof(Spooky_Scary_Maze_PlayCricketSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(4133064655, 2077116477, 1467281427, 3710154808), typeof(global::Spooky_Scary_Maze.SkeletonAttack), typeof(Spooky_Scary_Maze_SkeletonAttackSerializer)), new AssemblySerializerEntry(new Stride.Core.Storage.ObjectId(4135383356, 321196677, 3500152489, 655162010), typeof(global::Spooky_Scary_Maze.Win), typeof(Spooky_Scary_Maze_WinSerializer)) };
            // Hash, Content and Clone get empty profiles, so this assembly contributes serializers
            // only to "Default".
            serializers.Profiles["Hash"] = new AssemblySerializersPerProfile();
            serializers.Profiles["Content"] = new AssemblySerializersPerProfile();
            // All four profiles are filled in before the set is passed to
            // RegisterSerializationAssembly below. A new serialized game type needs both a class
            // attribute and a "Default" entry to keep the two lists matching.
            serializers.Profiles["Clone"] = new AssemblySerializersPerProfile();

            // Register this assembly for an optimized serialization/deserialization
            Stride.Core.Serialization.DataSerializerFactory.RegisterSerializationAssembly(serializers);

            // Register assembly in serializer registry
            Stride.Core.Reflection.AssemblyRegistry.Register(typeof(Spooky_Scary_MazeSerializerFactory).GetTypeInfo().Assembly, new[] { "engine" });
        }
    }
}
