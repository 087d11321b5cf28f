using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lorvalor.Client.Common.Attributes;
using Lorvalor.Client.Common.Attributes.Enums;

namespace Lorvalor.Client.Common.Shared.Async
{
    public class PromiseSlim : IPromise
    {
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private Queue<Action> _thens = new Queue<Action>();
        private readonly object _thensLock = new object();
	    

        public PromiseSlim(Action action)
        {
            _cts.Token.ThrowIfCancellationRequested();
            Task
                .Factory
                .StartNew(action, _cts.Token)
                .ContinueWith(ContinuationAction);
        }

        [ThreadSafety(SafetyKind.ThreadSafe)]
        public IPromise Then(Action action)
        {
            lock (_thensLock)
            {
                if (_thens != null)
                {
                    _thens.Enqueue(action);
                    return this;
                }
            }
            action.Invoke();
            return this;
        }

        [ThreadSafety(SafetyKind.ThreadSafe)]
        public void Cancel()
        {
            if (_cts.IsCancellationRequested)
            {
                return;
            }
            _cts.Cancel();
        }

        [ThreadSafety(SafetyKind.ThreadSafe)]
        private void ContinuationAction(Task task)
        {
            while (true)
            {
                Action action;
                lock (_thensLock)
                {
                    if (_thens != null && _thens.Count > 0)
                    {
                        action = _thens.Dequeue();                        
                    }
                    else
                    {
                        _thens = null;
                        break;
                    }
                }                
				action?.Invoke();                
            }

        }
    }

	public class PromiseSlim<T>: IPromise<T>
	{
		private readonly Task<T> _promiseTask;
		private readonly CancellationTokenSource _cts = new CancellationTokenSource();
		private Queue<Action<T>> _thens = new Queue<Action<T>>();
		private readonly object _thensLock = new object();

		public PromiseSlim(Func<T> action)
		{
		    _cts.Token.ThrowIfCancellationRequested();
			_promiseTask = Task
				.Factory
				.StartNew(action, _cts.Token);
				_promiseTask.ContinueWith(ContinuationAction);
		}
        

        [ThreadSafety(SafetyKind.ThreadSafe)]
		public IPromise<T> Then(Action<T> action)
		{
			lock (_thensLock)
			{
				if (_thens != null)
				{
					_thens.Enqueue(action);
				    return this;
				}
			}
		    action.Invoke(_promiseTask.Result);
		    return this;
		}

        [ThreadSafety(SafetyKind.ThreadSafe)]
        public void Cancel()
        {
            if (_cts.IsCancellationRequested)
            {
                return;
            }
            _cts.Cancel();
        }

        [ThreadSafety(SafetyKind.ThreadSafe)]
        private void ContinuationAction(Task<T> task)
		{
			while (true)
			{
				Action<T> action;
				lock (_thensLock)
				{
					if (_thens != null && _thens.Count > 0 && task.Status == TaskStatus.RanToCompletion)
					{
						action = _thens.Dequeue();
					}
					else
					{
						_thens = null;
						break;
					}
				}
				action?.Invoke(task.Result);
			}
			
		}
	}
}
