/*
 * Tests PromiseSlim and PromiseSlim<int> by holding the wrapped function on a gate. A Then can be
 * added while the function runs and another after it has ended. Both callbacks must run, in that
 * order, with the function's result. A failure in the function must come back out of a later Then.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Lorvalor.Client.Common.Shared.Async;
using Xunit;

namespace Lorvalor.Client.Common.Shared.Tests
{
    public class PromiseSlimTests
    {
        [Fact]
        public void ThenAddedWhileRunningAndAfterTheEndBothRun()
        {
            var gate = new ManualResetEventSlim();
            var ran = new ConcurrentQueue<string>();
            var done = new CountdownEvent(2);
            // The function blocks on the gate, so the Then on the next line is registered while
            // the function is still running.
            var promise = new PromiseSlim(() => gate.Wait());

            promise.Then(() => { ran.Enqueue("while running"); done.Signal(); });
            gate.Set();
            // Waits until the first callback has run, so the second Then is added after the
            // promise has ended.
            SpinWait.SpinUntil(() => ran.Count == 1, 5000);
            promise.Then(() => { ran.Enqueue("after the end"); done.Signal(); });

            // The countdown of 2 is released only when both callbacks have signalled, once each.
            Assert.True(done.Wait(5000));
            Assert.Equal(new[] { "while running", "after the end" }, ran);
        }

        [Fact]
        public void GenericThenAddedWhileRunningAndAfterTheEndBothGetTheResult()
        {
            var gate = new ManualResetEventSlim();
            var results = new ConcurrentQueue<int>();
            var done = new CountdownEvent(2);
            var promise = new PromiseSlim<int>(() => { gate.Wait(); return 42; });

            promise.Then(result => { results.Enqueue(result); done.Signal(); });
            gate.Set();
            SpinWait.SpinUntil(() => results.Count == 1, 5000);
            promise.Then(result => { results.Enqueue(result + 1); done.Signal(); });

            Assert.True(done.Wait(5000));
            Assert.Equal(new[] { 42, 43 }, results);
        }

        [Fact]
        public void GenericThenAfterAFailedFunctionThrowsItsError()
        {
            var gate = new ManualResetEventSlim();
            var promise = new PromiseSlim<int>(() => { gate.Wait(); throw new InvalidOperationException(); });

            promise.Then(result => { });
            gate.Set();
            AggregateException error = null;
            // Then is retried until the function has failed. From then on, a Then is expected to
            // throw an AggregateException wrapping the function's exception.
            SpinWait.SpinUntil(() =>
            {
                try { promise.Then(result => { }); } catch (AggregateException e) { error = e; }
                return error != null;
            }, 5000);

            Assert.IsType<InvalidOperationException>(error?.InnerException);
        }
    }
}
