/*
 * Marks a completed copy in the progress stream; only IsFinished is set, so PercentDone stays
 * null.
 */
namespace Lorvalor.Client.Common.Shared.Networking
{
    public class DownloadFinishedState : DownloadState
    {
        public DownloadFinishedState()
        {
            IsFinished = true;
        }
    }
}
