// Stand-in for Unity's inspector attributes: SerializeField, HideInInspector, RequireComponent.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    // AddComponent adds the required component first when it is missing.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type required;

        public RequireComponent(Type requiredComponent)
        {
            required = requiredComponent;
        }
    }
}
