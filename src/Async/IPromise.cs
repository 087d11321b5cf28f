/*
 * Promise contracts, untyped and typed: Then chains a continuation, and Cancel cancels.
 */
using System;

namespace Lorvalor.Client.Common.Shared.Async
{
    public interface IPromise
    {
        IPromise Then(Action action);

        void Cancel();
    }

    public interface IPromise<T>
    {
        IPromise<T> Then(Action<T> action);

        void Cancel();
    }
}
