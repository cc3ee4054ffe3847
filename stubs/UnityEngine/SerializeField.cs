// A stand-in for Unity's engine library, written from this project's calls; it is not the engine.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field as one the engine serializes; the stand-in only carries it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : Attribute
    {
    }
}
