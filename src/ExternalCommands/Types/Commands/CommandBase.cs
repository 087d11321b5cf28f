using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;

using Lorvalor.Client.Common.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands.Enums;
using System.Reactive.Subjects;

using Timer = System.Threading.Timer;


namespace Lorvalor.Client.Common.Shared.ExternalCommands.Types.Commands
{
    internal abstract class CommandBase : ICommand
    {
        private IObservable<CommandResult> CommandObservable;

        public CommandBase()
        {
            CommandObservable = new Subject<CommandResult>();
        }

        public virtual Task<CommandResult> ProcessCommand(INiceLogger logger, String args)
        {
            return Task<CommandResult>.Factory.StartNew(() =>
            {
                return new CommandResult() { Status = CommandStatus.Error };
            });
        }

        public virtual Task<CommandResult> ProcessCommand(INiceLogger logger, String commandName, String args)
        {
            return Task<CommandResult>.Factory.StartNew(() =>
            {
                var result = new CommandResult();
                try
                {
                    Process.Start(
                        new ProcessStartInfo(commandName, args) { WindowStyle = ProcessWindowStyle.Hidden })?.Dispose();
                    logger.Debug(this, String.Format("Starting external command -> {0} {1}", commandName, args));
                    result.Status = CommandStatus.OK;
                }
                catch
                {
                    result.Status = CommandStatus.Error;
                }

                return result;
            });
        }



        public virtual IObservable<CommandResult> GetObservable()
        {
            return CommandObservable;
        }

    }
}
