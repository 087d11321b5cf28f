/*
 * Outcome states of an external command, InProgress among them.
 */
namespace Lorvalor.Client.Common.Shared.ExternalCommands.Enums
{
    public enum CommandStatus
    {
        InProgress,
        OK,
        Error,
        NotFound
    }
}
