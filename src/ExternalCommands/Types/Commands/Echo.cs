using System;
using System.Threading.Tasks;
using Lorvalor.Client.Common.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands.Enums;

namespace Lorvalor.Client.Common.Shared.ExternalCommands.Types.Commands
{
    internal class Echo : CommandBase
    {
        public override Task<CommandResult> ProcessCommand(INiceLogger logger, String args)
        {
            return base.ProcessCommand(logger, "echo", args);
        }

        public override IObservable<CommandResult> GetObservable()
        {
            return base.GetObservable();
        }
    }
}
