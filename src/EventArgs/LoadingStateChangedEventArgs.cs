using System;
using System.ComponentModel;

namespace Lorvalor.Client.Common.Shared.EventArgs
{
	[ImmutableObject(true)]
	public class LoadingStateChangedEventArgs : System.EventArgs
	{
		public bool IsIndeterminate { get; }
		public bool IsInProgress { get; }
		public double Progress { get; }

		public LoadingStateChangedEventArgs()
			: this(double.NaN, true, true)
		{
		}

		public LoadingStateChangedEventArgs(bool isInProgress)
			: this(double.NaN, true, isInProgress)
		{
		}

		public LoadingStateChangedEventArgs(double progress)
			: this(progress, false, true)
		{
		}

		public LoadingStateChangedEventArgs(double progress, bool isIndeterminate)
			: this(progress, isIndeterminate, true)
		{
		}

		public LoadingStateChangedEventArgs(double progress, bool isIndeterminate, bool isInProgress)
		{
			Progress = progress;
			IsIndeterminate = isIndeterminate;
			IsInProgress = isInProgress;
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}% {2} {3}", nameof(LoadingStateChangedEventArgs), Progress,
				IsIndeterminate ? "indeterminated" : "determinated",
				IsInProgress ? "in progress" : "finished");
		}
	}
}
