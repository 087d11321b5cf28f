/*
 * Exercises FileDownloader against a local file source and a loopback HTTP listener that the test
 * controls. The listener lets each test decide how much data is sent, whether credentials are
 * demanded and whether the connection breaks. The returned object exposes a Task with a bool
 * outcome and a State stream of DownloadState values. Success, progress reporting, credentials,
 * truncation and a missing source are each checked. DownloadState's percent and time prediction
 * are also checked on their own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Lorvalor.Client.Common.Shared.Networking;
using Xunit;

namespace Lorvalor.Client.Common.Shared.Tests
{
    public class FileDownloaderTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own fresh temporary
        /// directory.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Ten thousand bytes whose values wrap past 255. For example, i = 37 gives 259, which is
        /// stored as 3, so the content is not a constant fill.
        /// </summary>
        private readonly byte[] _data = Enumerable.Range(0, 10000).Select(i => (byte) (i * 7)).ToArray();
        private readonly FileDownloader _downloader = new FileDownloader(new CookieContainer(), new TestLogger());

        private Uri Target
        {
            // The "target" subdirectory is never created by the first test, so that test passes
            // only if the downloader creates the target's folder itself.
            get { return new Uri(Path.Combine(_dir, "target", "file.bin")); }
        }

        [Fact]
        public async Task FileSourceArrivesWholeAtTheTarget()
        {
            var source = Path.Combine(_dir, "source.bin");
            Directory.CreateDirectory(_dir);
            File.WriteAllBytes(source, _data);

            Assert.True(await _downloader.Download(new Uri(source), Target, null).Task);
            Assert.Equal(_data, File.ReadAllBytes(Target.LocalPath));
        }

        [Fact]
        public async Task HttpSourceArrivesWholeWithProgress()
        {
            using (var listener = Listen(out var source))
            {
                var states = new List<DownloadState>();
                var result = _downloader.Download(source, Target, null);
                result.State.Subscribe(states.Add);

                // Blocks until the downloader's request reaches the listener; the response is
                // written only after that.
                var context = listener.GetContext();
                // Sending the length up front gives the downloader a known total, which the
                // percent assertions below depend on.
                context.Response.ContentLength64 = _data.Length;
                context.Response.OutputStream.Write(_data, 0, _data.Length);
                context.Response.Close();

                Assert.True(await result.Task);
                Assert.Equal(_data, File.ReadAllBytes(Target.LocalPath));
                Assert.IsType<DownloadFinishedState>(states.Last());
                // The state just before the final DownloadFinishedState must report 100 percent.
                // At least two earlier states must be below 100, so progress has to be reported in
                // steps and not only at the end.
                Assert.Equal(100, states[states.Count - 2].PercentDone);
                Assert.True(states.Count(state => state.PercentDone < 100) >= 2);
            }
        }

        [Fact]
        public async Task HttpSourceGetsTheCredentials()
        {
            using (var listener = Listen(out var source))
            {
                // With Basic authentication set, the listener only hands over a context for a
                // request that carries credentials.
                listener.AuthenticationSchemes = AuthenticationSchemes.Basic;
                var context = listener.GetContextAsync();
                var result = _downloader.Download(source, Target, new NetworkCredential("user", "secret"));

                // Waits for whichever ends first. If the download finishes without ever sending
                // credentials, the context is still pending, and the next assertion fails with its
                // message instead of hanging.
                await Task.WhenAny(context, result.Task);
                Assert.True(context.IsCompleted, "no request came with the credentials");
                Assert.Equal("secret", ((HttpListenerBasicIdentity) context.Result.User.Identity).Password);
                // Sends the whole data as the body and closes the response, which lets the
                // download complete with true.
                context.Result.Response.Close(_data, false);
                Assert.True(await result.Task);
            }
        }

        [Fact]
        public async Task TruncatedHttpSourceGivesFalseAndLeavesTheTarget()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Target.LocalPath));
            // A one-byte file already sits at the target, so the test can see whether a failed
            // download overwrote it.
            File.WriteAllBytes(Target.LocalPath, new byte[] { 1 });
            using (var listener = Listen(out var source))
            {
                var result = _downloader.Download(source, Target, null);

                var context = listener.GetContext();
                context.Response.ContentLength64 = _data.Length;
                context.Response.OutputStream.Write(_data, 0, _data.Length / 2);
                // Only half of the announced length is written before the connection is aborted,
                // so the body is shorter than ContentLength64.
                context.Response.Abort();

                Assert.False(await result.Task);
                Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Target.LocalPath));
            }
        }

        [Fact]
        public async Task MissingSourceGivesFalse()
        {
            var result = _downloader.Download(new Uri(Path.Combine(_dir, "missing.bin")), Target, null);

            Assert.False(await result.Task);
        }

        [Fact]
        public void DownloadStatePercentDoneAndPredictedRemainingTime()
        {
            // 512 of 1024 done gives 50 percent. The expected remaining time equals the elapsed
            // time passed in, as at the halfway point the rest should take as long again.
            var half = new DownloadState(1024, 256, 512, TimeSpan.FromTicks(1 << 24));
            // Without a total size, neither a percent nor a remaining time can be derived, so both
            // are expected to be null.
            var unknownSize = new DownloadState(null, 256, 512, TimeSpan.FromTicks(1 << 24));

            Assert.Equal(50, half.PercentDone);
            Assert.Equal(TimeSpan.FromTicks(1 << 24), half.PredictedRemainingTime);
            Assert.Null(unknownSize.PercentDone);
            Assert.Null(unknownSize.PredictedRemainingTime);
        }

        /// <summary>
        /// Binds a TCP listener to port 0 so the system picks a free port, releases it, and then
        /// starts the HTTP listener on that port on 127.0.0.1.
        /// </summary>
        private static HttpListener Listen(out Uri source)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            source = new Uri("http://127.0.0.1:" + port + "/file.bin");
            return listener;
        }
    }
}
