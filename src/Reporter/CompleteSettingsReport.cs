/*
 * Holds optional creation and update times and renders them as one line, with "(unknown)" standing
 * in for any time that is not set.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Lorvalor.Client.Common.Shared.Reporter
{
[Serializable]
[ImmutableObject(false)]
public class CompleteSettingsReport
{
	/// <summary>
	/// Standard "G" pattern: the short date plus long time of the current culture.
	/// </summary>
	private const string DATE_FORMAT = "G";

	public DateTime? Created { get; set; }

	public DateTime? Updated { get; set; }

	public override string ToString()
	{
		var sCreatedAt = Created?.ToString(DATE_FORMAT, CultureInfo.CurrentCulture) ?? "(unknown)";
		var sUpdatedAt = Updated?.ToString(DATE_FORMAT, CultureInfo.CurrentCulture) ?? "(unknown)";
		return $"Created: {sCreatedAt}, Updated: {sUpdatedAt}";
	}
}
}
