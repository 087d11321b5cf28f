using System;

namespace Lorvalor.Client.Common.Shared.Subprocesses.EventArgs
{
  public class SubprocessMessageEventArgs : System.EventArgs
  {
    public string Message { get; private set; }

    public SubprocessMessageEventArgs(string message)
    {
      Message = message;
    }
  }
}
