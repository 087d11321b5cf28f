using System;
using System.IO;
using System.IO.Pipes;
using Lorvalor.Client.Common.Utils;

namespace Lorvalor.Client.Common.Shared.Subprocesses.Ipc
{
  public class SubprocessPipeClient : SubprocessPipeBase
  {
    private NamedPipeClientStream _client;
    private StreamWriter _writer;

    public SubprocessPipeClient(string pipeName, Action<string> messageReceivedAction) : base(pipeName, messageReceivedAction)
    {
    }

    public void SendMessage(string message)
    {
      _writer?.WriteLine(message);
    }

    protected override void ThreadWork()
    {
      _client = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
      _pipeInitialized.Set();
      _client.Connect();
      using (var reader = new StreamReader(_client))
      {
        _writer = new StreamWriter(_client);
        _writer.AutoFlush = true;
        while (CancellationToken.IsCancellationRequested == false)
        {
          var line = reader.ReadLine();
          if (line == null)
          {
            break;
          }
          _messageReceivedAction?.Invoke(line);
        }
      }
      _writer = null;
      Defensive.Try(() => _client?.Close());
      Defensive.Try(() => _client?.Dispose());
    }
  }
}
