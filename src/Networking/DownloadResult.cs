/*
 * Pairs the task that yields a download's outcome with an optional stream of progress states;
 * State is null when built from the task alone.
 */
using System;
using System.Threading.Tasks;
using Lorvalor.Client.Common.Shared.Networking;

namespace Lorvalor.Client.Common.Shared.Networking
{
    public class DownloadResult<T>
    {
        public Task<T> Task { get; }
        public IObservable<DownloadState> State { get; }

        public DownloadResult(){}
        public DownloadResult(Task<T> task) : this(task, null){}
        public DownloadResult(Task<T> task, IObservable<DownloadState> state)
        {
            Task = task;
            State = state;
        }
    }
}
