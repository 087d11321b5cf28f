/*
 * Start reports success as a boolean, while Stop returns nothing.
 */
namespace Lorvalor.Client.Common.Interfaces
{
    public interface IStartStop
    {
        bool Start();

        void Stop();
    }
}
