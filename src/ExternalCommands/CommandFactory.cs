using System;
using Lorvalor.Client.Common.Shared.ExternalCommands.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands.Types.Commands;

namespace Lorvalor.Client.Common.Shared.ExternalCommands
{

    class CommandFactory
    {
        static CommandFactory instance;

        public static CommandFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CommandFactory();
                }
                return instance;
            }
        }

        public ICommand CreateCommand(String commandName)
        {
            ICommand command = null;
            switch (commandName.ToLower())
            {
                case "echo": { command = new Echo(); break; }
                case "switch": { command = new Switch(); break; }
            }

            return command;
        }
    }
}
