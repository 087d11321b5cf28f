using System;
using System.Collections.Concurrent;
using Lorvalor.Client.Common.Shared.Subprocesses.Ipc;
using Xunit;

namespace Lorvalor.Client.Common.Shared.Tests
{
    /// <summary>
    /// Sends one line from a pipe client to a pipe server and one back, collecting what arrives in
    /// blocking queues. The pipe name is a fresh GUID each run.
    /// </summary>
    public class SubprocessPipeTests
    {
        [Fact]
        public void ServerAndClientExchangeALineEachWay()
        {
            var toServer = new BlockingCollection<string>();
            var toClient = new BlockingCollection<string>();
            var pipeName = Guid.NewGuid().ToString();
            using (var server = new SubprocessPipeServer(pipeName, toServer.Add))
            using (var client = new SubprocessPipeClient(pipeName, toClient.Add))
            {
                string line = null;
                // a line sent before the client has connected is dropped: send until one arrives
                for (var i = 0; i < 50 && line == null; i++)
                {
                    client.SendMessage("to the server");
                    toServer.TryTake(out line, 100);
                }
                // The client is known to be connected by now, as its line has arrived, so this
                // single send is expected to reach it.
                server.SendMessage("to the client");

                Assert.Equal("to the server", line);
                // Waits up to 5 seconds for the client's callback to receive the server's line.
                Assert.True(toClient.TryTake(out line, 5000));
                Assert.Equal("to the client", line);
            }
        }
    }
}
