// Stand-in for Stride's content system and the serializer factories of the engine assemblies that
// NuGet does not serve here. The serialization runtime itself is the real Stride.Core package.
using System;
using System.Collections.Generic;
using System.Linq;
using Stride.Core.Serialization;

namespace Stride.Core.Serialization
{
    public class UrlReference<T> where T : class
    {
        public UrlReference(string url) => Url = url;

        public string Url { get; }
    }
}

namespace Stride.Core.Serialization.Serializers
{
    public class UrlReferenceDataSerializer<T> : DataSerializer<UrlReference<T>> where T : class
    {
        public override void Serialize(ref UrlReference<T> urlReference, ArchiveMode mode, SerializationStream stream)
        {
            string url = urlReference?.Url;
            stream.Serialize(ref url);
            if (mode == ArchiveMode.Deserialize)
            {
                urlReference = new UrlReference<T>(url);
            }
        }
    }
}

namespace Stride.Core.Serialization.Contents
{
    public class ContentManager
    {
        readonly Dictionary<string, Func<object>> builders = new Dictionary<string, Func<object>>();
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        /// <summary>The host's way to build the content of a URL when it is loaded.</summary>
        public void Register(string url, Func<object> build) => builders[url] = build;

        /// <summary>
        /// Builds content with the registered function instead of reading an asset from storage as
        /// Stride does, then caches it per URL until Unload.
        /// </summary>
        public T Load<T>(UrlReference<T> urlReference) where T : class
        {
            if (!loaded.TryGetValue(urlReference.Url, out var content))
            {
                loaded[urlReference.Url] = content = builders[urlReference.Url]();
            }
            return (T)content;
        }

        /// <summary>
        /// Forgets the content at once, without Stride's reference counting.
        /// </summary>
        public void Unload(object content)
        {
            foreach (var url in loaded.Where(entry => entry.Value == content).Select(entry => entry.Key).ToList())
            {
                loaded.Remove(url);
            }
        }
    }
}

namespace Stride.Core.DataSerializers
{
    public static class Stride_EngineSerializerFactory { }
    public static class Stride_UISerializerFactory { }
    public static class Stride_NavigationSerializerFactory { }
    public static class Stride_PhysicsSerializerFactory { }
    public static class Stride_Core_SerializationSerializerFactory { }
    public static class Stride_InputSerializerFactory { }
    public static class Stride_VideoSerializerFactory { }
    public static class BulletSharp_NetStandardSerializerFactory { }
    public static class Stride_ParticlesSerializerFactory { }
}
