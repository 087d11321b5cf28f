using System;
using Lorvalor.Client.Common.Attributes.Enums;

namespace Lorvalor.Client.Common.Attributes
{
    /// <summary>
    /// Indicates from which threads the marked member may be called
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class ThreadSafetyAttribute : Attribute
    {
        public ThreadSafetyAttribute(SafetyKind kind)
        {
            Kind = kind;
        }

        public SafetyKind Kind { get; private set; }
    }
}
