/*
 * Turns integer or double percentages into fractions, and doubles back into percentages.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Lorvalor.Client.Common.Shared.Ui.Converters
{
public class PercentConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// A boxed int matches int?. A null value matches none of the checks and reaches the
		// exception.
		if (value is int?)
		{
			// Example: 25 becomes 0.25.
			return (int) value / 100.0;
		}

		if (value is long?)
		{
			return (long) value / 100.0;
		}

		if (value is double?)
		{
			return (double) value / 100.0;
		}

		throw new NotSupportedException();
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var result = value as double?;
		// Only doubles are scaled back, so 0.25 returns 25.0 as a double. Any other value passes
		// through unchanged.
		return result == null ? value : result * 100;
	}
}
}
