/*
 * An empty serializable report type that is marked as mutable.
 */
using System;
using System.ComponentModel;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class ScreenReport
{
}
}
