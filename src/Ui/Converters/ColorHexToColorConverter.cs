/*
 * A WPF value converter from hex text such as "FF8800" or "#80FF8800" to a Color. DecodeHex
 * normalizes and length-checks the text before ColorConverter parses it. Any rejected input gives
 * null instead of an exception.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Lorvalor.Client.Common.Shared.Ui.Converters
{
public class ColorHexToColorConverter : IValueConverter
{
	public virtual object Convert(object value, Type targetType,
								 object parameter, CultureInfo culture)
	{
		var colorStr = DecodeHex(value);

		if (colorStr == null)
		{
			return null;
		}

		try
		{
			// Text that passes the length check can still contain non-hex characters such as
			// "#GGGGGG"; the catches turn those parse errors into null.
			return new ColorConverter().ConvertFrom(colorStr);
		}
		catch (NotSupportedException)
		{
			return null;
		}
		catch (FormatException)
		{
			return null;
		}
	}

	public virtual object ConvertBack(object value, Type targetType,
									 object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Returns the text with a leading '#' when it is a string of RRGGBB or AARRGGBB length, and
	/// null otherwise.
	/// </summary>
	protected static string DecodeHex(object value)
	{
		if (!(value is string))
		{
			return null;
		}

		var colorStr = (string) value;

		// Texts under 6 characters can't hold RRGGBB even without '#'.
		if (colorStr.Length < 6)
		{
			return null;
		}

		if (colorStr[0] != '#')
		{
			colorStr = "#" + colorStr;
		}

		// Only #RRGGBB or #AARRGGBB pass. Example: "#12345" passes the first check but fails here,
		// while "FF8800" becomes "#FF8800" and passes.
		if (colorStr.Length != 7 &&
		    colorStr.Length != 9)
		{
			return null;
		}

		return colorStr;
	}
}
}
