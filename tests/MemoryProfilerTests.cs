/*
 * Checks that MemoryProfiler groups registered objects by type, keeps only those still alive, and
 * gives each a media info text. Three objects stay referenced; one is registered from another
 * thread and then dropped.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Lorvalor.Client.Common.Shared.Debug;
using Xunit;

namespace Lorvalor.Client.Common.Shared.Tests
{
    public class MemoryProfilerTests
    {
        private class Panel
        {
            public List<object> Children { get; } = new List<object> { 1, 2 };
        }

        private class Player
        {
            public Medium Medium { get; } = new Medium();
        }

        private class Medium
        {
            public int Id { get; } = 7;

            public Uri MediumUri { get; } = new Uri("file:///media/clip.mp4");
        }

        [Fact]
        public void CountsLiveInstancesPerTypeWithTheirInfoAndDropsDeadOnes()
        {
            var panel = new Panel();
            var player = new Player();
            MemoryProfiler.Register(panel);
            MemoryProfiler.Register(player);
            MemoryProfiler.Register(player.Medium);
            // The Panel made on this thread is referenced by nothing once the thread ends, so the
            // collections below can reclaim it.
            var registering = new Thread(() => MemoryProfiler.Register(new Panel()));
            registering.Start();
            registering.Join();
            // Collect, run finalizers, collect again, so that objects freed through finalization
            // are gone before the counts are read.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            var counts = MemoryProfiler.GetInstancesCount();

            // Only the live Panel remains, and its info is expected to give the Children list's
            // count, 2.
            Assert.Equal("Children: 2", Assert.Single(counts[typeof(Panel)]).MediaInfo);
            // The Player's info is built from its Medium's Id and MediumUri.
            Assert.Equal("7: file:///media/clip.mp4", Assert.Single(counts[typeof(Player)]).MediaInfo);
            // Medium has exactly one entry, and that entry is expected to be null.
            Assert.Null(Assert.Single(counts[typeof(Medium)]));
            // Keeps panel and player reachable until after the counts are read, so the collections
            // above cannot drop them.
            GC.KeepAlive(panel);
            GC.KeepAlive(player);
        }
    }
}
