/*
 * Snapshot of a copy's progress, with percentage and remaining-time estimates derived from the
 * cumulative byte count, the expected total and the elapsed time.
 */
using System;

namespace Lorvalor.Client.Common.Shared.Networking
{
    public class DownloadState
    {
        public bool IsFinished { get; protected set; }
        public double? PercentDone
        {
            get
            {
                if (!TotalSizeBytes.HasValue) return null;

                // Clamped to 0..100; for example, 500 of 2000 bytes gives 25.
                return Math.Min(100, Math.Max(0, ((double) TotalDownloadedBytes/TotalSizeBytes.Value*100)));
            }
        }
        public TimeSpan? PredictedRemainingTime
        {
            get
            {
                if (!TotalSizeBytes.HasValue) return null;
                if (TotalDownloadedBytes >= TotalSizeBytes.Value) return TimeSpan.FromTicks(0);

                var bytesPerTick = (double) TotalDownloadedBytes/TimeElapsed.Ticks;
                // Extrapolates the current rate: 500 of 2000 bytes after 10 s predicts 40 s in
                // total, leaving 30 s.
                return TimeSpan.FromTicks((long) Math.Floor(TotalSizeBytes.Value/bytesPerTick) - TimeElapsed.Ticks);
            }
        }

        public long? TotalSizeBytes { get; }
        /// <summary>
        /// FileDownloader passes the size of the last read chunk here and the target stream
        /// position as TotalDownloadedBytes.
        /// </summary>
        public long DownloadedBytes { get; }
        public TimeSpan TimeElapsed { get; }
        public long TotalDownloadedBytes { get; }
        
        protected DownloadState()
        {
        }

        public DownloadState(long? totalSizeBytes, long downloadedBytes, long totalDownloadedBytes, TimeSpan timeElapsed)
        {
            TotalSizeBytes = totalSizeBytes;
            DownloadedBytes = downloadedBytes;
            TotalDownloadedBytes = totalDownloadedBytes;
            TimeElapsed = timeElapsed;
        }
    }
}
