using System;

namespace Stride.Core
{
    /// <summary>
    /// Defines an assembly processed by serialization analysis.
    /// </summary>
    public class AssemblyProcessedAttribute : Attribute
    {
    }
}
