/*
 * A button that tells a short click from a press held for 300 ms. Mouse down starts a one-shot
 * DispatcherTimer. If it ticks before release, LongPress and LongPressCommand fire and the click
 * is suppressed. Releasing earlier raises Click. Leaving the button cancels both. The timer's
 * enabled state is the only record of whether the long press fired.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Lorvalor.Client.Common.Shared.Ui
{
public class LongPressButton : ButtonBase
{
	public static readonly DependencyProperty LongPressCommandProperty =
		DependencyProperty.Register("LongPressCommand", typeof(ICommand), typeof(LongPressButton), new PropertyMetadata(null));

	public static readonly RoutedEvent LongPressEvent = EventManager.RegisterRoutedEvent("LongPress", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LongPressButton));
	/// <summary>
	/// Hold duration in milliseconds before a press counts as long.
	/// </summary>
	private const double TMR_LONG_PRESS = 300.0;
	private readonly DispatcherTimer _longPressTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(TMR_LONG_PRESS) };

	public LongPressButton() : base()
	{
		// Each tick ends the press timing through Button_OnLongPress, which makes the timer
		// one-shot.
		_longPressTimer.Tick += (sender, args) => Button_OnLongPress();
		// Turns off the stylus press-and-hold gesture so that a held pen or touch reaches this
		// timer.
		Stylus.SetIsPressAndHoldEnabled(this, false);
	}

	public ICommand LongPressCommand
	{
		get { return (ICommand) GetValue(LongPressCommandProperty); }
		set { SetValue(LongPressCommandProperty, value);}
	}

	public event RoutedEventHandler LongPress
	{
		add { AddHandler(LongPressEvent, value); }
		remove { RemoveHandler(LongPressEvent, value); }
	}

	protected override void OnMouseDown(MouseButtonEventArgs e)
	{
		SetPressed();
		// The base mouse handling is not called, so ButtonBase's own click and capture logic is
		// bypassed.
		e.Handled = true;
	}

	protected override void OnMouseUp(MouseButtonEventArgs e)
	{
		// UnsetPress returns true when the timer had already stopped. That covers a long press
		// that already fired and a release with no preceding down.
		var wasLongPressed = UnsetPress();
		e.Handled = true;

		if (wasLongPressed)
		{
			return;
		}

		// The click is raised only when release comes within 300 ms of press.
		OnClick();
	}

	/// <summary>
	/// Leaving stops the timer, so a later release sees it stopped and raises no click.
	/// </summary>
	protected override void OnMouseLeave(MouseEventArgs e)
	{
		UnsetPress();
		e.Handled = true;
	}

	private void SetPressed()
	{
		lock (_longPressTimer)
		{
			// Stop followed by Start restarts the 300 ms countdown from now, even if one was
			// already running.
			_longPressTimer.Stop();
			_longPressTimer.Start();
		}

		IsPressed = true;
	}

	private bool UnsetPress()
	{
		bool noProgress;

		lock (_longPressTimer)
		{
			// The timer is still enabled only when released before the tick, meaning no long press
			// happened.
			noProgress = !_longPressTimer.IsEnabled;
			_longPressTimer.Stop();
		}

		IsPressed = false;
		return noProgress;
	}

	protected virtual void OnLongPress()
	{
		// The routed event is raised before the command runs.
		RaiseEvent(new RoutedEventArgs(LongPressEvent, this));

		// With no command set, the null-conditional gives false and nothing executes. The command
		// gets a null parameter.
		if ((LongPressCommand?.CanExecute(null)).GetValueOrDefault())
		{
			LongPressCommand?.Execute(null);
		}
	}

	private void Button_OnLongPress()
	{
		lock (_longPressTimer)
		{
			// Disabling the timer makes the tick fire once per press and marks the long press as
			// done for UnsetPress.
			_longPressTimer.IsEnabled = false;
		}

		OnLongPress();
	}
}
}
