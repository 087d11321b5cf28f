/*
 * Holds time zone and culture data and formats the zone name, UTC offset and both cultures into
 * one line.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class LocalReport
{
	public TimeZoneInfo Timezone { get; set; }
	public bool IsDaylightSaving { get; set; }

	public string TimezoneName { get; set; }
	public TimeSpan TimeOffset { get; set; }

	public CultureInfo Culture { get; set; }
	public CultureInfo UiCulture { get; set; }

	public override string ToString()
	{
		// The sign comes from the whole offset and the parts from absolute values. For example,
		// -5:30 prints "UTC-05:30". Days in the offset are not shown.
		var sTimezone = $"{TimezoneName}; UTC{(TimeOffset < TimeSpan.Zero ? "-" : "+")}{Math.Abs(TimeOffset.Hours):D2}:{Math.Abs(TimeOffset.Minutes):D2}";
		var culture = $"{Culture} ({UiCulture})";
		return $"Timezone: {sTimezone}, Culture: {culture}";
	}
}
}
