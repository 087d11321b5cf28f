/*
 * Every 200 ms it reports idle only while the time since the last input keeps growing between
 * polls.
 */
using System;

namespace Lorvalor.Client.Common.Shared.SystemIdleChecker
{
public class SlimSystemActiveChecker : SlimSystemIdleCheckerBase
{
	private static readonly TimeSpan CHECK_PERIOD = TimeSpan.FromMilliseconds(200);

	private TimeSpan _lastIdleTime;

	public SlimSystemActiveChecker() : base(CHECK_PERIOD)
	{
	}

	protected override void CheckSystemIdleTime()
	{
		var nowIdle = NativeMethods.GetIdleTime();
		// Any input between polls drops the idle time below the stored value, which makes the
		// state active. Example: last 150 ms and now 350 ms gives idle, but now 40 ms gives
		// active.
		IsIdle = nowIdle > _lastIdleTime && nowIdle > CHECK_PERIOD;
		_lastIdleTime = nowIdle;
	}
}
}
