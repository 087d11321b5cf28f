/*
 * Polls the time since the last user input on a timer. Subclasses decide the idle state in
 * CheckSystemIdleTime and assign IsIdle. Only actual changes of IsIdle raise GotIdle or GotActive.
 * Dispose detaches from the timer and releases it.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;

namespace Lorvalor.Client.Common.Shared.SystemIdleChecker
{
public abstract class SlimSystemIdleCheckerBase : IDisposable
{
	/// <summary>
	/// Reads the system's last-input tick through User32 GetLastInputInfo.
	/// </summary>
	public static class NativeMethods
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct LASTINPUTINFO
		{
			public uint cbSize;
			public uint dwTime;
		}

		[DllImport("User32.dll")]
		private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

		public static TimeSpan GetIdleTime()
		{
			return TimeSpan.FromMilliseconds(GetIdleMs());
		}

		private static uint GetIdleMs()
		{
			// Win32 requires cbSize to hold the structure size before the call.
			var lastInputInfo = new LASTINPUTINFO {cbSize = (uint) Marshal.SizeOf(typeof(LASTINPUTINFO))};
			GetLastInputInfo(ref lastInputInfo);
			// Both values are 32-bit millisecond ticks, so unchecked unsigned subtraction stays
			// right across wraparound. Example: tick 5 and dwTime 4294967290 give 11 ms.
			return unchecked((uint) Environment.TickCount - lastInputInfo.dwTime);
		}
	}

	private bool _isIdle;

	private Lorvalor.Client.Common.Shared.GlobalTimer.GlobalTimer _checkTimer;

	protected abstract void CheckSystemIdleTime();

	/// <summary>
	/// Starts false. A subclass must assign it on each poll so that changes are detected.
	/// </summary>
	public bool IsIdle
	{
		get { return _isIdle; }

		protected set
		{
			// Repeated polls with the same result raise no event.
			if (Equals(_isIdle, value))
			{
				return;
			}

			_isIdle = value;
			if (value)
			{
				OnGotIdle();
			} else
			{
				OnGotActive();
			}
		}
	}

	public event EventHandler GotIdle;

	public event EventHandler GotActive;

	/// <summary>
	/// Each timer Elapsed runs the subclass check through CheckTimerElapsed.
	/// </summary>
	protected SlimSystemIdleCheckerBase(TimeSpan checkPeriod)
	{
		_checkTimer = new Lorvalor.Client.Common.Shared.GlobalTimer.GlobalTimer(checkPeriod);
		_checkTimer.Elapsed += CheckTimerElapsed;
	}

	/// <summary>
	/// The handler is detached before disposal, and the field is nulled, so a second Dispose does
	/// nothing.
	/// </summary>
	public void Dispose()
	{
		if (_checkTimer != null)
		{
			_checkTimer.Elapsed -= CheckTimerElapsed;
		}

		if (_checkTimer != null)
		{
			_checkTimer.Dispose();
		}

		_checkTimer = null;
	}

	private void CheckTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
	{
		CheckSystemIdleTime();
	}

	protected virtual void OnGotIdle()
	{
		// Copying the delegate to a local keeps a handler removed between the check and the call
		// from causing a null reference.
		var handler = GotIdle;

		if (handler != null)
		{
			handler(this, System.EventArgs.Empty);
		}
	}

	protected virtual void OnGotActive()
	{
		var handler = GotActive;

		if (handler != null)
		{
			handler(this, System.EventArgs.Empty);
		}
	}
}
}
