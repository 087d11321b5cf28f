/*
 * A WPF converter that splits a string on commas and joins a string array back; other values pass
 * through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Lorvalor.Client.Common.Shared.Ui.Converters
{
public class CommaSeparatedStringToArrayConverter : IValueConverter
{
	private const char SEPARATOR = ',';

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var str = value as string;

		if (str == null)
		{
			return value;
		}

		// Parts are not trimmed, so "a, b" gives "a" and " b". An empty string gives one empty
		// element.
		return str.Split(SEPARATOR);
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var arr = value as string[];

		if (arr == null)
		{
			return value;
		}

		// Joins with a bare comma, so "a, b" round-trips to its original text.
		return string.Join(SEPARATOR.ToString(), arr);
	}
}
}
