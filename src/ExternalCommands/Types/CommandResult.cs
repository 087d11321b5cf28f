using System;
using Lorvalor.Client.Common.Shared.ExternalCommands.Enums;
using Lorvalor.Client.Common.Shared.ExternalCommands.Interfaces;

namespace Lorvalor.Client.Common.Shared.ExternalCommands.Types
{
    public class CommandResult
    {
        public CommandStatus Status { get; set; }

        public Object Result { get; set; }

        public CommandResult()
        {
            Status = CommandStatus.InProgress;
        }

    }
}
