/*
 * Holds available and total memory in bytes and formats them as gigabytes with the available
 * share.
 */
using System;
using System.ComponentModel;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class RamReport
{
	private const double GB = 1024 * 1024 * 1024;

	public ulong Available { get; set; }

	public ulong Total { get; set; }

	public override string ToString()
	{
		// Example: Available 4 GiB of Total 16 GiB prints "4.0/16.0 GB (25%)".
		return $"{Available / GB:F1}/{Total / GB:F1} GB ({(double) (Available) / Total * 100:F0}%)";
	}
}
}
