/*
 * A command takes a logger and an argument string and produces its CommandResult asynchronously.
 */
using System;
using System.Threading.Tasks;
using Lorvalor.Client.Common.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands.Types;

namespace Lorvalor.Client.Common.Shared.ExternalCommands.Interfaces
{
    public interface ICommand
    {
        Task<CommandResult> ProcessCommand(INiceLogger logger, String args);
    }
}
