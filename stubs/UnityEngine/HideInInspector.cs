// Stand-in for the Unity engine: HideInInspector, an editor-only marker on fields (no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
