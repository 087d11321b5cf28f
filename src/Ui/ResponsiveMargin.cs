/*
 * A Border that gives its child a fraction of its own size, set by ScaleX and ScaleY, and centers
 * it. It measures the child against the scaled space and reports a desired size scaled back up, so
 * the child receives what it asked for. Both scales are coerced into 0 to 1 and re-run measure
 * when changed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Lorvalor.Client.Common.Shared.Ui
{
public class ResponsiveMargin : Border
{
	/// <summary>
	/// Coercion is the fourth metadata argument; no property-changed callback is set.
	/// </summary>
	public static readonly DependencyProperty ScaleXProperty =
		DependencyProperty.Register("ScaleX", typeof(double), typeof(ResponsiveMargin), new FrameworkPropertyMetadata(DEF_SCALE, FrameworkPropertyMetadataOptions.AffectsMeasure, null, CoerceChildSizeCallback));

	public static readonly DependencyProperty ScaleYProperty =
		DependencyProperty.Register("ScaleY", typeof(double), typeof(ResponsiveMargin), new FrameworkPropertyMetadata(DEF_SCALE, FrameworkPropertyMetadataOptions.AffectsMeasure, null, CoerceChildSizeCallback));
	private const double DEF_SCALE = 0.5;
	private const double MAX_SIZE = 1e307;

	public double ScaleY
	{
		get { return (double) GetValue(ScaleYProperty); }
		set { SetValue(ScaleYProperty, value); }
	}

	public double ScaleX
	{
		get { return (double) GetValue(ScaleXProperty); }
		set { SetValue(ScaleXProperty, value); }
	}


	/// <summary>
	/// Clamps scales into 0 to 1, so 1.5 becomes 1 and -0.2 becomes 0. Non-double values become
	/// 0.5.
	/// </summary>
	private static object CoerceChildSizeCallback(DependencyObject dependencyObject, object baseValue)
	{
		if (!(baseValue is double))
		{
			return DEF_SCALE;
		}

		var value = (double) baseValue;

		return value < 0
		? 0
		: value > 1
		? 1
		: value;
	}

	private Size CalcChildSize(Size finalSize)
	{
		return new Size(finalSize.Width * ScaleX, finalSize.Height * ScaleY);
	}

	protected override Size MeasureOverride(Size constraint)
	{
		if (Child == null)
		{
			return new Size();
		}

		// An infinite constraint becomes double.MaxValue because infinity times a scale of 0 is
		// NaN, while MaxValue times 0 is 0.
		constraint.Height = Math.Min(constraint.Height, double.MaxValue);
		constraint.Width = Math.Min(constraint.Width, double.MaxValue);

		var size = CalcChildSize(constraint);
		Child.Measure(size);
		// Dividing reverses the scaling. Example: ScaleX 0.5 with a child wanting 100 wide asks
		// for 200. A scale of 0 gives infinity or NaN here.
		var desired = new Size(Child.DesiredSize.Width / ScaleX, Child.DesiredSize.Height / ScaleY);
		// NaN becomes 0 and infinity is capped at MAX_SIZE, because WPF layout rejects an infinite
		// desired size.
		desired.Width = double.IsNaN(desired.Width) ? 0 : Math.Min(desired.Width, MAX_SIZE);
		desired.Height = double.IsNaN(desired.Height) ? 0 : Math.Min(desired.Height, MAX_SIZE);
		return desired;
	}

	protected override Size ArrangeOverride(Size finalSize)
	{
		var size = CalcChildSize(finalSize);

		// Centers the child. Example: 400x200 with both scales 0.5 places a 200x100 child at (100,
		// 50).
		var xOffset = (finalSize.Width - size.Width) / 2.0;
		var yOffset = (finalSize.Height - size.Height) / 2.0;
		Child?.Arrange(new Rect(new Point(xOffset, yOffset), size));

		return finalSize;
	}
}
}
