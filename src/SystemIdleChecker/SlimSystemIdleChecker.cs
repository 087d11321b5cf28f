/*
 * Polls once a second and reports idle once the time since the last user input reaches a
 * caller-given threshold.
 */
using System;

namespace Lorvalor.Client.Common.Shared.SystemIdleChecker
{
public class SlimSystemIdleChecker : SlimSystemIdleCheckerBase
{
	private readonly TimeSpan _targetIdleTime;
	private static readonly TimeSpan CHECK_PERIOD = TimeSpan.FromMilliseconds(1000);

	public SlimSystemIdleChecker(TimeSpan targetIdleTime) : base(CHECK_PERIOD)
	{
		_targetIdleTime = targetIdleTime;
	}

	protected override void CheckSystemIdleTime()
	{
		// The one-second poll means the state can switch up to about a second after the threshold
		// passes.
		IsIdle = NativeMethods.GetIdleTime() >= _targetIdleTime;
	}
}
}
