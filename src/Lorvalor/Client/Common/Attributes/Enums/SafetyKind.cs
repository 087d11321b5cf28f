/*
 * Kinds of thread restriction that a marked member can declare.
 */
namespace Lorvalor.Client.Common.Attributes.Enums
{
    public enum SafetyKind
    {
        ThreadSafe,
        OnlyMainThread,
        Dispatched
    }
}
