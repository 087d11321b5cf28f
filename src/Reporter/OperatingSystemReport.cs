/*
 * A settable container for OS names, boot time and uptime, with no logic.
 */
using System;
using System.ComponentModel;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class OperatingSystemReport
{
	public string StandardName { get; set; }
	public string FriendlyName { get; set; }
	public DateTime BootTime { get; set; }
	public TimeSpan Uptime { get; set; }
}
}
