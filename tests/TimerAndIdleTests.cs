/*
 * Tests the static GlobalTimer and the idle checkers that run on it, in one collection so no two
 * tests share the timer at once. Each Timer instance adds to a static count, and the static
 * interval is the smallest of the live instances. Each instance still fires at its own interval.
 * The idle tests move the mouse with xdotool to make input.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Lorvalor.Client.Common.Shared.SystemIdleChecker;
using Xunit;
using Timer = Lorvalor.Client.Common.Shared.GlobalTimer.GlobalTimer;

namespace Lorvalor.Client.Common.Shared.Tests
{
    /// <summary>
    /// The global timer is static, and the idle checkers run on it: one collection, run one test at a time
    /// </summary>
    [CollectionDefinition("GlobalTimer", DisableParallelization = true)]
    public class GlobalTimerCollection
    {
    }

    [Collection("GlobalTimer")]
    public class GlobalTimerTests
    {
        [Fact]
        public void InstanceElapsedFires()
        {
            var fired = new ManualResetEventSlim();
            using (var timer = new Timer(50))
            {
                timer.Elapsed += (sender, args) => fired.Set();

                Assert.True(fired.Wait(5000));
            }
        }

        [Fact]
        public void IntervalIsTheSmallestOfTheLiveInstancesAndCountFollowsDispose()
        {
            var before = Timer.InstancesCount;
            using (new Timer(90))
            using (new Timer(60))
            {
                using (new Timer(120))
                {
                    // With 90, 60 and 120 live, the smallest is 60.
                    Assert.Equal(60, Timer.Interval);
                    Assert.Equal(before + 3, Timer.InstancesCount);
                }
                // Disposing the 120 instance drops it from the count.
                Assert.Equal(before + 2, Timer.InstancesCount);
            }
            Assert.Equal(before, Timer.InstancesCount);
        }

        [Fact]
        public void EachInstanceFiresAtItsOwnInterval()
        {
            var shortFires = 0;
            var longFires = 0;
            using (var shortTimer = new Timer(50))
            using (var longTimer = new Timer(200))
            {
                shortTimer.Elapsed += (sender, args) => Interlocked.Increment(ref shortFires);
                longTimer.Elapsed += (sender, args) => Interlocked.Increment(ref longFires);

                // Waits for three long-timer fires at 200 each, about 600 in all.
                Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref longFires) >= 3, 5000));
                // In that time the 50 timer should fire about 12 times; at least 9 leaves room for
                // timing jitter.
                Assert.True(Volatile.Read(ref shortFires) >= 9, shortFires + " short, " + longFires + " long");
            }
        }

        [Fact]
        public void InstancesComeAndGoOnManyThreads()
        {
            var before = Timer.InstancesCount;

            // 20000 instances with intervals from 1 to 100 are each created and disposed across
            // threads; afterwards the count must be back where it was.
            Parallel.For(0, 20000, i => new Timer(i % 100 + 1).Dispose());

            Assert.Equal(before, Timer.InstancesCount);
        }
    }

    [Collection("GlobalTimer")]
    public class IdleCheckerTests
    {
        private static void MoveMouse()
        {
            // Moves the pointer twice to produce real input for the checkers; this needs xdotool
            // and a display.
            using (var xdotool = Process.Start("xdotool", "mousemove 1 1 mousemove 2 2"))
            {
                xdotool.WaitForExit();
            }
        }

        [Fact]
        public void IdleCheckerGetsIdleWhenNoInputComesForItsTargetTime()
        {
            var idle = new ManualResetEventSlim();
            MoveMouse();
            var sinceInput = Stopwatch.StartNew();
            using (var checker = new SlimSystemIdleChecker(TimeSpan.FromSeconds(2)))
            {
                checker.GotIdle += (sender, args) => idle.Set();

                Assert.True(idle.Wait(10000));
                Assert.True(checker.IsIdle);
                // The checker with a 2-second target must not turn idle before about 1.9 seconds
                // have passed since the last input.
                Assert.True(sinceInput.Elapsed > TimeSpan.FromSeconds(1.9), "idle after " + sinceInput.Elapsed);
            }
        }

        [Fact]
        public void ActiveCheckerTurnsIdleWithoutInputAndActiveOnInput()
        {
            var idle = new ManualResetEventSlim();
            var active = new ManualResetEventSlim();
            // The checker is given no target time here, but it is expected to turn idle within 5
            // seconds. It must then turn active again after the mouse moves.
            using (var checker = new SlimSystemActiveChecker())
            {
                checker.GotIdle += (sender, args) => idle.Set();
                checker.GotActive += (sender, args) => active.Set();

                Assert.True(idle.Wait(5000));
                MoveMouse();
                Assert.True(active.Wait(5000));
            }
        }
    }
}
