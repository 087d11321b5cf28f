using System;
using System.Linq;
using System.Threading.Tasks;
using Lorvalor.Client.Common.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands.Enums;

namespace Lorvalor.Client.Common.Shared.ExternalCommands.Types.Commands
{
    internal class Switch : CommandBase
    {
        public override Task<CommandResult> ProcessCommand(INiceLogger logger, String args)
        {
            logger.Info(this, String.Format("Switching to port {0}", args));
            if (args != null && args.All(char.IsLetterOrDigit) == false)
            {
                return Task<CommandResult>.Factory.StartNew(() => new CommandResult() { Status = CommandStatus.Error });
            }
            return base.ProcessCommand(logger, "cmd", String.Format("/v:on /c \"set comport=COM1 & for /f \"tokens=2 delims=COM,:\" %i in ('mode ^| find \"COM\"') do set comport=COM%i & mode !comport! baud=19200 parity=n data=8 > nul & echo sw i0{0} >\\\\.\\!comport!\"", args));
        }

        public override IObservable<CommandResult> GetObservable()
        {
          return base.GetObservable();
        }
    }

}
