/*
 * Defines the logging surface handed to the library: debug, info, warning and error messages, each
 * tagged with the sending object, some with an exception.
 */
using System;

namespace Lorvalor.Client.Common.Interfaces
{
    public interface INiceLogger
    {
        void Debug(object sender, string message);

        void Info(object sender, string message);

        void Warning(object sender, string message);

        void Warning(object sender, Exception exception, string message);

        void Error(object sender, string message);

        void Error(object sender, Exception exception);
    }
}
