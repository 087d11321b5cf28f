using System;
using Lorvalor.Client.Common.Interfaces;

namespace Lorvalor.Client.Common.Shared.Tests
{
    /// <summary>
    /// The caller's part, which the library only takes in: these tests read no log
    /// </summary>
    internal class TestLogger : INiceLogger
    {
        /// <summary>
        /// All six members are empty, so nothing is kept and no test depends on what was logged.
        /// </summary>
        public void Debug(object sender, string message) { }

        public void Info(object sender, string message) { }

        public void Warning(object sender, string message) { }

        public void Warning(object sender, Exception exception, string message) { }

        public void Error(object sender, string message) { }

        public void Error(object sender, Exception exception) { }
    }
}
