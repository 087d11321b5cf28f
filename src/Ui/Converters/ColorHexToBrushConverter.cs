/*
 * Parses a hex color through the base converter and wraps the result in a SolidColorBrush,
 * returning null where the base rejects the input.
 */
using System;
using System.Globalization;
using System.Windows.Media;

namespace Lorvalor.Client.Common.Shared.Ui.Converters
{
public class ColorHexToBrushConverter : ColorHexToColorConverter
{
	public override object Convert(object value, Type targetType,
								 object parameter, CultureInfo culture)
	{
		// Any non-Color result, including null, becomes a null Color?.
		var colorValue = base.Convert(value, targetType, parameter, culture) as Color?;

		if (colorValue == null)
		{
			return null;
		}

		return new SolidColorBrush(colorValue.Value);
	}
}
}
