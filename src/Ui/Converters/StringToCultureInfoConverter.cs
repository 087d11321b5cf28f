/*
 * A WPF converter between culture names and CultureInfo objects that falls back to the invariant
 * culture for unknown names.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Lorvalor.Client.Common.Shared.Ui.Converters
{
public class StringToCultureInfoConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var cultureInfoName = value as string;

		if (cultureInfoName == null)
		{
			return value;
		}

		try
		{
			// Surrounding spaces are ignored, so " de-DE " resolves to de-DE.
			return CultureInfo.GetCultureInfo(cultureInfoName.Trim());
		}
		catch (CultureNotFoundException)
		{
			// Converting this fallback back gives the invariant culture's empty name, so the
			// original text is lost.
			return CultureInfo.InvariantCulture;
		}
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var cultureInfo = value as CultureInfo;

		if (cultureInfo == null)
		{
			return value;
		}

		// A non-CultureInfo value is returned unchanged by the check above.
		return cultureInfo.Name;
	}
}
}
