/*
 * Runs external commands by name through CommandManager and checks only the status of the result.
 * A known name, an unknown name, and a valid and an invalid argument string are each covered.
 */
using System.Threading.Tasks;
using Lorvalor.Client.Common.Shared.ExternalCommands;
using Lorvalor.Client.Common.Shared.ExternalCommands.Enums;
using Xunit;

namespace Lorvalor.Client.Common.Shared.Tests
{
    public class CommandManagerTests
    {
        [Theory]
        [InlineData("echo", "hello", CommandStatus.OK)]
        [InlineData("nosuchcommand", "hello", CommandStatus.NotFound)]
        [InlineData("switch", "1", CommandStatus.OK)]
        [InlineData("switch", "1 & del", CommandStatus.Error)]
        public async Task ExecuteGivesTheStatusOfTheCommand(string commandName, string args, CommandStatus expected)
        {
            var result = await CommandManager.Execute(commandName, args, new TestLogger());

            Assert.Equal(expected, result.Status);
        }
    }
}
