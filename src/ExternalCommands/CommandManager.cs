using System;
using System.Threading.Tasks;

using Lorvalor.Client.Common.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands.Enums;
using Lorvalor.Client.Common.Shared.ExternalCommands.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands.Types;


namespace Lorvalor.Client.Common.Shared.ExternalCommands
{
    public class CommandManager
    {
        public static Task<CommandResult> Execute(String commandName, String args, INiceLogger logger)
        { 
            return Task<CommandResult>.Factory.StartNew(() => {
                ICommand command = CommandFactory.Instance.CreateCommand(commandName);
                if (command == null)
                {
                    return new CommandResult() { Status = CommandStatus.NotFound }; 
                }

                return command.ProcessCommand(logger, args).Result; 
            });                       
        }      
    }
}
