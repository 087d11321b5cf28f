/*
 * Holds one drive's free and total bytes and formats them as whole gigabytes with the free share.
 */
using System;
using System.ComponentModel;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class DiscReport
{
	private const double GB = 1024 * 1024 * 1024;

	public string Letter { get; set; }

	public long Free { get; set; }

	public long Total { get; set; }

	public override string ToString()
	{
		// Example: Free 50 GiB of Total 200 GiB gives "C: 50/200 GB (25%)"; a zero Total yields
		// NaN or infinity.
		return $"{Letter} {Free / GB:F0}/{Total / GB:F0} GB ({(double) (Free) / Total * 100:F0}%)";
	}
}
}
