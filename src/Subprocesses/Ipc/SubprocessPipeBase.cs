using System;
using System.Threading;

namespace Lorvalor.Client.Common.Shared.Subprocesses.Ipc
{
  public abstract class SubprocessPipeBase : IDisposable
  {
    protected readonly Action<string> _messageReceivedAction;

    public string PipeName { get; set; }

    private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
    private readonly Thread _pipeThread;
    protected readonly ManualResetEvent _pipeInitialized = new ManualResetEvent(false);

    protected CancellationToken CancellationToken
    {
      get { return _cancellationTokenSource.Token; }
    }

    protected SubprocessPipeBase(string pipeName, Action<string> messageReceivedAction)
    {
      PipeName = pipeName;
      _messageReceivedAction = messageReceivedAction;
      //deleni na tasky zde nema smysl, je na to jedno vlakno a dokonce neni v podstate threadsafe
      _pipeThread = new Thread(ThreadWork) {
        IsBackground = true,
        Name = "SubprocessPipeBase Thread"
      };
      _pipeThread.Start();
      _pipeInitialized.WaitOne();
    }

    public virtual void Dispose()
    {
      _cancellationTokenSource.Cancel();
    }

    public void Join()
    {
      _pipeThread.Join();
    }

    protected abstract void ThreadWork();

  }
}
