using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Lorvalor.Client.Common.Interfaces;
using Lorvalor.Client.Common.Shared.Subprocesses.EventArgs;
using Lorvalor.Client.Common.Shared.Subprocesses.Ipc;

namespace Lorvalor.Client.Common.Shared.Subprocesses
{
  public class SubprocessLauncher : IDisposable, IStartStop
  {
    private SubprocessPipeServer _pipe;
    private Process _process;
    private readonly string _type;
    private readonly INiceLogger _logger;
    private bool _isStopped;
    private readonly bool _restartOnCrash;
    private const int PROCESS_RESTART_DELAY = 4000;

    public event EventHandler<SubprocessMessageEventArgs> MessageReceived;

    private SubprocessLauncher(string type, bool restartOnCrash, INiceLogger logger)
    {
      _type = type;
      _logger = logger;
      _restartOnCrash = restartOnCrash;
    }

    public static SubprocessLauncher CreateNew(string type, bool restartOnCrash, INiceLogger logger)
    {
      return new SubprocessLauncher(type, restartOnCrash, logger);
    }

    /// <summary>
    /// Spusti subproces vedle binarni soubor, vstupni argumenty:
    /// --type=nazevSubprocesu
    /// --pipe=kulNamePipe
    /// </summary>
    public bool Start()
    {
      var guid = Guid.NewGuid().ToString();
      _pipe = new SubprocessPipeServer(guid, PipeMessageReceived);
      var arguments = "--type=" + _type + " --pipe=" + _pipe.PipeName;
      _process?.Dispose();
      _process = null;
      try
      {
        _process = Process.Start(Assembly.GetEntryAssembly().Location, arguments);
      }
      catch (Exception ex)
      {
        if (_logger != null)
        {
            _logger.Error(this, ex);
        }
      }
      if (_process == null)
      {
        return false;
      }
      _process.EnableRaisingEvents = true;
      _process.Exited += Process_Exited;
      return true;
    }

    public void Stop()
    {
      _isStopped = true;
      if (_pipe != null)
      {
        _pipe.Dispose();
        _pipe = null;
      }
    }

    public void Dispose()
    {
      Stop();
    }

    private void Process_Exited(object sender, System.EventArgs e)
    {
      _logger?.Warning(this, "Subproces typu " + _type + " skoncil.");
      if (_isStopped == true)
      {
        //pokud jsem to zastavil ja, nebudu ho restartovat
        return;
      }
      if (_restartOnCrash == true)
      {
        //dam subprocesu 4 vteriny na zapocti (ukonceni predchoziho pipu apod.)
        var _ = Task.Factory.StartNew(() =>
        {
          Thread.Sleep(PROCESS_RESTART_DELAY);
          Start();
        });
      }
    }

    private void PipeMessageReceived(string line)
    {
      OnMessageReceived(line);
    }

    protected virtual void OnMessageReceived(string line)
    {
      OnMessageReceived(new SubprocessMessageEventArgs(line));
    }

    protected virtual void OnMessageReceived(SubprocessMessageEventArgs e)
    {
      MessageReceived?.Invoke(this, e);
    }
  }
}
