/*
 * A settable container for a serial number and BIOS text.
 */
using System;
using System.ComponentModel;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class HardwareReport
{
	public string SerialNumber { get; set; }

	public string BiosInfo { get; set; }
}
}
